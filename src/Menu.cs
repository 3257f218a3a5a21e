/*
 * Runs the main menu scene. Start initialises Appodeal, seeds default PlayerPrefs on first launch
 * and mirrors the saved quality, sensitivity, sound and music settings into the UI. The settings,
 * sound, music and language buttons write straight to PlayerPrefs, which the game scene, Language
 * and MusicFone read back. A finished rewarded video adds 1500 to Money, and OnLoadGame loads the
 * Game scene asynchronously while a coroutine drives a progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
public class Menu : MonoBehaviour, IRewardedVideoAdListener
{
    public Text TextMoney;
    public Text TextProcentLoad;
    public GameObject ObjectLoading;
    public Image ImageMaskLoad;
    public GameObject OB1, OB2, OB3, OB4, OB5, Settings, Developers;
    public Slider sliderGraph, sliderSensytiv;
    public GameObject GreenSound, GreenMusic;
    public int sound, music;
    public float tm;
    // Start is called before the first frame update
    void Start()
    {
        Appodeal.disableNetwork("inmobi");
        Appodeal.disableNetwork("yandex");
        string appKey = "YOUR_APPODEAL_APP_KEY";
        Appodeal.disableLocationPermissionCheck();
        // Initialises interstitial and rewarded video ads together through a bitwise OR of the
        // type flags; only rewarded videos are shown in this class.
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        Appodeal.setRewardedVideoCallbacks(this);
        // First reads 0 until it is set, so these defaults are written once, on first launch;
        // Graph 3 matches the middle slider position.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            PlayerPrefs.SetFloat("LookSensitivity", 2);
            PlayerPrefs.SetInt("Graph", 3);
            PlayerPrefs.SetInt("Money", 200000);
            PlayerPrefs.SetInt("First", 1);
            PlayerPrefs.SetInt("Lang", 1);
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Music", 1);
        }
        TextMoney.text = PlayerPrefs.GetInt("Money").ToString();
        // Applies the saved quality level, then maps it to the slider: 0 to 1, 3 to 2 and 5 to 3.
        // Any other saved level leaves the slider at its Inspector value.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Graph"));
        if (PlayerPrefs.GetInt("Graph") == 0)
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
        GreenSound.SetActive(PlayerPrefs.GetInt("Sound") == 1);
        GreenMusic.SetActive(PlayerPrefs.GetInt("Music") == 1);
    }
    public void OnCloseGame()
    {
        Application.Quit();
    }
    public void OnShowReward()
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }
    /// <summary>
    /// nm 0 opens Settings and hides OB1, OB2, OB3 and OB5; nm 1 reverses that and saves the
    /// sensitivity slider and the current quality level. Quality changes apply live through
    /// OnChangeGraph but reach the Graph pref only on this close. OB4 isn't touched.
    /// </summary>
    public void OnSettings(int nm)
    {
        OB1.SetActive(nm == 1);
        OB2.SetActive(nm == 1);
        OB3.SetActive(nm == 1);
        OB5.SetActive(nm == 1);
        Settings.SetActive(nm == 0);
        if (nm == 1)
        {
            PlayerPrefs.SetFloat("LookSensitivity", sliderSensytiv.value);
            PlayerPrefs.SetInt("Graph", QualitySettings.GetQualityLevel());
        }
    }
    /// <summary>
    /// The inverse of the mapping in Start. The slider value is compared exactly, so only the whole
    /// values 1 to 3 change quality; 2.5 matches none.
    /// </summary>
    public void OnChangeGraph(Slider slider)
    {
        if (slider.value == 1)
        {
            QualitySettings.SetQualityLevel(0);
        }
        if (slider.value == 2)
        {
            QualitySettings.SetQualityLevel(3);
        }
        if (slider.value == 3)
        {
            QualitySettings.SetQualityLevel(5);
        }
    }

    /// <summary>
    /// Flips Sound between 1 and 0. The flag switched stops the second check from flipping it
    /// straight back.
    /// </summary>
    public void OnSetSound()
    {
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
        GreenSound.SetActive(PlayerPrefs.GetInt("Sound") == 1);
    }
    /// <summary>
    /// The same toggle as OnSetSound, for Music, which MusicFone reads each frame to set its volume
    /// to 0.5 or 0.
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
        GreenMusic.SetActive(PlayerPrefs.GetInt("Music") == 1);
    }
    public void onRewardedVideoLoaded()
    {
        print("Video loaded");
    }
    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }
    public void onRewardedVideoShown()
    {
        print("Video shown");
    }
    public void onRewardedVideoClosed(bool finished)
    {
        print("Video closed");
    }
    /// <summary>
    /// Each finished video adds 1500 to the saved balance; amount and name are ignored.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
       int money = PlayerPrefs.GetInt("Money");
        money += 1500;
        PlayerPrefs.SetInt("Money", money);
        TextMoney.text = PlayerPrefs.GetInt("Money").ToString();
    }
    public void OnLoadGame()
    {
        ObjectLoading.SetActive(true);
        // Starts the coroutine by its name as a string, so renaming AsynchronousLoad means this
        // call no longer finds it.
        StartCoroutine("AsynchronousLoad","Game");
    }
    IEnumerator AsynchronousLoad(string scene)
    {
        // Waits one frame, so the frame with ObjectLoading active is drawn before loading begins.
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);

        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            // Example: an ao.progress of 0.45 maps to 0.5, giving percent 50, a bar width of 11.93
            // × 50 = 596.5 and the text "50%"; the bar's height is kept.
            float percent = progress * 100;
            ImageMaskLoad.rectTransform.sizeDelta = new Vector2(11.93f * percent, ImageMaskLoad.rectTransform.sizeDelta.y);

            TextProcentLoad.text = Mathf.RoundToInt(percent) + "%";

            yield return null;
        }
    }
    /// <summary>
    /// Only toggles the Lang pref; Language components pick up the new value on their next Update.
    /// </summary>
    public void OnLanguage()
    {
        int switched = 0;
        if (PlayerPrefs.GetInt("Lang") == 0)
        {
            PlayerPrefs.SetInt("Lang", 1);
            switched = 1;
        }
        if (switched == 0)
        {
            if (PlayerPrefs.GetInt("Lang") == 1)
            {
                PlayerPrefs.SetInt("Lang", 0);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
