using UnityEngine;

/// <summary>
/// Opens the URL passed in from a UI button event.
/// </summary>
public class OpenURLBut : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnOpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
