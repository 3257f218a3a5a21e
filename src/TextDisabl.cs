/*
 * Hides its own GameObject after three active seconds and resets the timer so the next activation
 * starts from zero.
 */
using UnityEngine;

public class TextDisabl : MonoBehaviour
{
    public float tm;

    void Start ()
    {
		
	}
	
	void Update ()
    {
       tm =  tm + Time.deltaTime;
        if (tm >= 3) { tm = 0;   gameObject.SetActive(false); }
	}
}
