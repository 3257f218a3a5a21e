using UnityEngine;

/// <summary>
/// Only holds an Inspector value. There is no behaviour here.
/// </summary>
public class Paket : MonoBehaviour
{
    public int MonetZapoln;
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
