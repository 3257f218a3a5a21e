/*
 * Fades in the first material of every listed MeshRenderer by setting its color to white with
 * alpha FadeA/100 each frame. While StopGR is 0, FadeA climbs by 0.09 per second toward 100, which
 * takes about 1111 seconds from zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WindowGraz : MonoBehaviour
{
    public MeshRenderer[] _MeshRenderers;
    public float FadeA;
    public int StopGR;

    void Start ()
    {
		
	}
	
	void Update ()
    {
		for(int i = 0; i < _MeshRenderers.Length; i++)
        {
            _MeshRenderers[i].materials[0].color = new Color(1, 1, 1, FadeA/100);
        }
        if (StopGR == 0) {
            if (FadeA < 100)
            {
                FadeA += Time.deltaTime * 0.09f;
            }
        }
    }

    IEnumerator Fading()
    {
        yield return new WaitForSeconds(9);
        FadeA = FadeA + 1;
    }

    private void OnApplicationQuit()
    {
    }
}
