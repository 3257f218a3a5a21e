/*
 * Keeps the settings panel, graphics quality, look sensitivity and sound and music toggles in step
 * with PlayerPrefs. Start writes defaults on the first run, applies the stored quality level, and
 * copies the stored values into the sliders, the toggle indicators and the camera's
 * LookSensitivity. OnChangeGraph applies quality live as the slider moves, and OnSettings(1)
 * stores the slider sensitivity and the current quality level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingGame : MonoBehaviour
{
    public GameObject Settings;
    public Slider sliderGraph;
    public Slider sliderSensytiv;
    public GameObject GreenSound;
    public GameObject GreenMusic;
    public int sound;
    public int music;
    public FP_CameraLook _FP_CameraLook;

    private void Start()
     {

        // GetInt returns 0 for a missing key, so defaults are written only until First is set to
        // 1; Money starts at 35000.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            PlayerPrefs.SetFloat("LookSensitivity", 2);
            PlayerPrefs.SetInt("Graph", 3);
            PlayerPrefs.SetInt("Money", 35000);
            PlayerPrefs.SetInt("First", 1);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Music", 1);
        }


        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Graph"));

        // Only stored quality levels 0, 3 and 5 map to slider positions 1, 2 and 3; any other
        // stored level leaves the slider where it is.
        if(PlayerPrefs.GetInt("Graph") == 0)
        {
            sliderGraph.value = 1;
        }
        if (PlayerPrefs.GetInt("Graph") == 3)
        {
           sliderGraph.value = 2;
        }
        if (PlayerPrefs.GetInt("Graph") == 5)
        {
            sliderGraph.value = 3;
        }
        sliderSensytiv.value = PlayerPrefs.GetFloat("LookSensitivity");

        if (PlayerPrefs.GetInt("Sound") == 1) { GreenSound.SetActive(true); } else GreenSound.SetActive(false);
        if (PlayerPrefs.GetInt("Music") == 1) { GreenMusic.SetActive(true); }else GreenMusic.SetActive(false);

        _FP_CameraLook.LookSensitivity = PlayerPrefs.GetFloat("LookSensitivity");

    }

    /// <summary>
    /// An nm of 0 opens the panel, 1 saves and closes it, and any other value closes it without
    /// saving.
    /// </summary>
    public void OnSettings(int nm)
    {
        if (nm == 0)
        {
            Settings.SetActive(true);
        }
        else
        {
            Settings.SetActive(false);
            if (nm == 1)
            {
                PlayerPrefs.SetFloat("LookSensitivity", sliderSensytiv.value);
                // Stores the live quality level, so whatever OnChangeGraph last applied becomes
                // the saved Graph value.
                PlayerPrefs.SetInt("Graph", QualitySettings.GetQualityLevel());
                _FP_CameraLook.LookSensitivity = PlayerPrefs.GetFloat("LookSensitivity");
            }
        }
    }

    public void OnChangeGraph(Slider slider)
    {
        // Slider positions 1, 2 and 3 choose quality levels 0, 3 and 5, the inverse of the mapping
        // in Start.
        if (slider.value == 1) { QualitySettings.SetQualityLevel(0);  }
        if (slider.value == 2) { QualitySettings.SetQualityLevel(3); }
        if (slider.value == 3) { QualitySettings.SetQualityLevel(5); }
    }

    public void OnSetSound()
    {
        // The switched flag keeps the second check from turning a just-cleared 1 straight back on;
        // a stored value other than 0 or 1 is left unchanged.
        int switched = 0;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            switched = 1;
        }
        if (switched == 0)
        {
            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                PlayerPrefs.SetInt("Sound", 1);
            }
        }

        if (PlayerPrefs.GetInt("Sound") == 1) { GreenSound.SetActive(true); } else GreenSound.SetActive(false);
    }

    /// <summary>
    /// Works the same way as OnSetSound, but for the Music key and its indicator.
    /// </summary>
    public void OnSetMusic()
    {
        int switched = 0;
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            PlayerPrefs.SetInt("Music", 0);
            switched = 1;
        }
        if (switched == 0)
        {
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                PlayerPrefs.SetInt("Music", 1);
            }
        }

        if (PlayerPrefs.GetInt("Music") == 1) { GreenMusic.SetActive(true); } else GreenMusic.SetActive(false);
    }





    private void Update()
    {

    }
}
