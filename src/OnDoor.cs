using UnityEngine;

/// <summary>
/// Toggles a door between open and closed clips.
/// </summary>
public class OnDoor : MonoBehaviour
{
    public Animation _Animation;
    public AnimationClip _clipOpenDoor;
    public AnimationClip _clipCloseDoor;
    public bool doorOpen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnOpenCloseDoor()
    {
        // Clicks during a running animation are ignored, so the clip is never cut mid-swing.
        if (!_Animation.isPlaying)
        {
            // opened stops the close branch from running in the same call that just opened the door.
            int opened = 0;
            if (!doorOpen)
            {
                _Animation.clip = _clipOpenDoor;
                _Animation.Play();
                doorOpen = true;
                opened = 1;
            }
            if (opened == 0)
            {
                if (doorOpen)
                {
                    _Animation.clip = _clipCloseDoor;
                    _Animation.Play();
                    doorOpen = false;
                }
            }
        }
    }
}
