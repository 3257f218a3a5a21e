// Stand-in for the first-person controller asset's camera-look component: it only holds the
// sensitivity that SettingGame gives it; the example turns the camera itself.
using UnityEngine;

public class FP_CameraLook : MonoBehaviour
{
    public float LookSensitivity;
}
