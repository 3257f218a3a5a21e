/*
 * Outlines a set of renderers green while the trigger is clear and red while any collider not
 * tagged terrain or Stroi stays in it, with IsTrigger recording the red state. While
 * _RayControl.StopRay1 is true, CheskWindow suspends the check and the outline is held green.
 */
using UnityEngine;

public class OnTriggerShader : MonoBehaviour
{
    public MeshRenderer[] MatsRend;
    public bool IsTrigger;
    public RayControl _RayControl;
    public bool CheskWindow;
    public bool IsStandartShader;
    public bool IsChildCollider;
    public BoxCollider[] BoxColliderObjects;
    // Start is called before the first frame update
    void Start()
    {
        // Swaps the first material of each renderer to the outline shader, found by name, and
        // starts it green.
        for (int i = 0; i < MatsRend.Length; i++)
        {
            MatsRend[i].materials[0].shader = Shader.Find("Outlined/Silhouetted Diffuse1");
            MatsRend[i].materials[0].SetColor("_OutlineColor", Color.green);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Without a _RayControl, CheskWindow stays false and the trigger checks run.
        if (_RayControl != null)
        {
            if (_RayControl.StopRay1 == true)
            {
                CheskWindow = true;
                for (int i = 0; i < MatsRend.Length; i++)
                {
                    MatsRend[i].materials[0].SetColor("_OutlineColor", Color.green);
                }
                IsTrigger = false;
            }
            else
            {
                CheskWindow = false;
            }
        }
        else
        {
            CheskWindow = false;
        }
    }
    public void OnTriggerStay(Collider other)
    {
        if (CheskWindow == false)
        {
            if (other.gameObject.tag != "terrain" && other.gameObject.tag != "Stroi")
            {
                IsTrigger = true;
                for (int i = 0; i < MatsRend.Length; i++)
                {
                    MatsRend[i].materials[0].SetColor("_OutlineColor", Color.red);
                }
            }
        }
    }
    /// <summary>
    /// Exit ignores CheskWindow. With two overlapping colliders, one leaving turns the outline
    /// green until the next OnTriggerStay from the other turns it red again.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag != "terrain" && other.gameObject.tag != "Stroi")
        {
            for (int i = 0; i < MatsRend.Length; i++)
            {
                MatsRend[i].materials[0].SetColor("_OutlineColor", Color.green);
            }
            IsTrigger = false;
        }
    }
}
