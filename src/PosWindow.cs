using UnityEngine;

/// <summary>
/// Marks an object that has a fixed snap point, held in _PosWindow.
/// </summary>
public class PosWindow : MonoBehaviour
{
    public GameObject _PosWindow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
