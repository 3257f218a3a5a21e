using UnityEngine;

/// <summary>
/// Background music that persists across scene loads. Volume follows the Music setting every frame:
/// 0.5 when on, silent when off.
/// </summary>
public class MusicFone : MonoBehaviour
{
    public AudioSource _AudioSource;
    // Start is called before the first frame update
    void Start()
    {
        // Each scene load that contains this object adds another copy. GameManagers destroys the
        // copy named MusicFone before returning to Menu.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            _AudioSource.volume = 0.5f;
        }
        else
        {
            _AudioSource.volume = 0;
        }
    }
}
