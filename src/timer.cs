/*
 * Shows the current local date and time in a Text, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class timer : MonoBehaviour
{
    public Text timerw;

    void Start ()
    {
		
	}
	
	void Update ()
    {
        timerw.text = DateTime.Now.ToString();
    }
}
