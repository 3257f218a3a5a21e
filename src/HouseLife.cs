using UnityEngine;

/// <summary>
/// Makes the first material fully transparent at start. FadeA is not read by this code.
/// </summary>
public class HouseLife : MonoBehaviour
{
    public MeshRenderer _MeshRenderer1;
    public float FadeA;
    // Start is called before the first frame update
    void Start()
    {
        // Accessing materials creates per-renderer copies, so other objects sharing the material
        // are not faded.
        _MeshRenderer1.materials[0].color = new Color(1f, 1f, 1f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
