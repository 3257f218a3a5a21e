/*
 * Tracks whether a collider tagged Stroi is inside this trigger. IsTrigger turns true when such a
 * collider enters and false when one exits, so with two overlapping, the first exit clears it.
 */
using UnityEngine;

public class TriggerStroy : MonoBehaviour
{
    public bool IsTrigger;
    public GameObject ObjectIconStroy1;
    public GameObject ObjectIconStroy2;
    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Stroi")
        {
            IsTrigger = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Stroi")
        {
            IsTrigger = false;
        }
    }
}
