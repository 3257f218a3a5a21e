using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

/// <summary>
/// Keeps one label in the current language. It runs every frame, so a language toggle anywhere
/// shows up without notification.
/// </summary>
public class Language : MonoBehaviour
{
    public Text Text;
    public string TextRus, TextEng;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("Lang") == 0)
        {
            // Assigns only when the text differs, to avoid rebuilding the UI text every frame.
            if (Text.text != TextRus)
            {
                Text.text = TextRus;
            }
        }
        if (PlayerPrefs.GetInt("Lang") == 1)
        {
            if (Text.text != TextEng)
            {
                Text.text = TextEng;
            }
        }
    }
}
