using UnityEngine;

/// <summary>
/// Only holds two Inspector values. There is no behaviour here.
/// </summary>
public class NumberCode : MonoBehaviour
{
    public int NumberCodeDetal;
    public int NumSav;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
