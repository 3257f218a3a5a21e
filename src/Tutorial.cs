/*
 * Runs a repeating income countdown and a one-time step-by-step tutorial, reading the house count
 * from PlayerPrefs every frame. While the Tutors panel is hidden, Update counts Sekonds down, and
 * Minutes with it. When Minutes drops below 1, the stored Money receives the payout and the
 * countdown restarts at 29. The tutorial opens once houses exist and the Tutor key is absent, and
 * NextTutorial steps through the Texts array until it sets that key. A finished rewarded video
 * cuts the remaining wait to 2 minutes.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Common;
using AppodealAds.Unity.Api;

public class Tutorial : MonoBehaviour, IRewardedVideoAdListener
{
    public Text[] Texts;
    public int tutNum;
    public GameObject Tutors;
    public float Minutes = 59;
    public float Sekonds = 60;
    public GameObject ObjectStrelka;
    public GameObject ObjectStrelka1;
    public GameObject ObjecDohodi;
    public GameManagers _GameManagers;
    public float tm;
    public Text TextTime;
    public Text TextCountHouse;
    public Text TextCountHouses2;
    public Text Dohod;
    public int countHouse;
    public Text buttonText;

    void Start ()
    {
        Appodeal.setRewardedVideoCallbacks(this);
        if (PlayerPrefs.GetInt("countHouse") >= 1)
        {
            countHouse = PlayerPrefs.GetInt("countHouse");
        }
        if (PlayerPrefs.GetInt("Tutor") == 1)
        {
            Tutors.SetActive(false);
        }
	}
	
	void Update ()
    {
        countHouse = PlayerPrefs.GetInt("countHouse");
        TextCountHouse.text = "x" + countHouse;
        TextCountHouses2.text = "x" + countHouse;
        // Shows the payout per cycle, 14000 per house: with 3 houses, 36000 + 6000 = 42000.
        Dohod.text = ((countHouse * 12000) + (countHouse * 2000)).ToString();
        // The countdown runs only while the tutorial panel is hidden, so it pauses during the
        // tutorial.
        if (Tutors.activeSelf == false)
        {
            Sekonds -= 1 * Time.deltaTime;
            // When Sekonds falls below 1, a minute is taken off and Sekonds refills to 60.
            if (Sekonds < 1)
            {
                Minutes -= 1;
                if (Minutes < 1)
                {
                    int money = PlayerPrefs.GetInt("Money");
                    money = money + (12000 * countHouse) + (2000 * countHouse);
                    PlayerPrefs.SetInt("Money", money);
                    _GameManagers.TextMoney.text = PlayerPrefs.GetInt("Money").ToString();
                    _GameManagers.TextMoney2.text = PlayerPrefs.GetInt("Money").ToString();
                    // Later cycles start at 29 minutes rather than the initial 59.
                    Minutes = 29;
                }
                Sekonds = 60;
            }
            TextTime.text = Minutes + ":" + Mathf.FloorToInt(Sekonds);
        }

        if (countHouse > 0)
        {
            // HasKey is checked rather than the stored value, so the tutorial opens only until
            // NextTutorial has stored Tutor once.
            if (PlayerPrefs.HasKey("Tutor") == false)
            {
                if (Tutors.activeSelf == false)
                {
                    NextTutorial();
                    Tutors.SetActive(true);
                }
            }
        }
    }

    public void NextTutorial()
    {
        if (tutNum == 1)
        {
            _GameManagers.TextMoney.text = PlayerPrefs.GetInt("Money").ToString();
            _GameManagers.TextMoney2.text = PlayerPrefs.GetInt("Money").ToString();
            Tutors.SetActive(false);
        }

        // On leaving step 3 the button reads as the sign label, and on any other step as the next
        // label; a Lang of 0 selects Russian text.
        if (tutNum == 3)
        {
            if (PlayerPrefs.GetInt("Lang") == 0) { buttonText.text = "Подписать"; }
            else { buttonText.text = "SIGN"; }
        }
        else
        {
            if (PlayerPrefs.GetInt("Lang") == 0) { buttonText.text = "Далее"; }
            else { buttonText.text = "NEXT"; }
        }
 

        Texts[tutNum].gameObject.SetActive(false);
        tutNum = tutNum + 1;
        // Past the last text, the tutorial is marked done and both arrows are shown.
        if (tutNum < Texts.Length)
        {
            Texts[tutNum].gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("Tutor", 1);

            ObjectStrelka.SetActive(true);
            ObjectStrelka1.SetActive(true);
            Tutors.SetActive(false);
        }
    }
    public void OnOpenDohodi()
    {
        ObjectStrelka.SetActive(false);
        ObjecDohodi.SetActive(true);
    }
    public void NAHUITAKLIFE()
    {
        ObjectStrelka1.SetActive(false);
    }

    public void Reklama()
    {
        // A video is offered only while more than 2 minutes remain, since a finished video sets
        // Minutes to 2.
        if (Minutes > 2)
        {
            Appodeal.setRewardedVideoCallbacks(this);
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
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

    public void onRewardedVideoFinished(int amount, string name)
    {
        // A fully watched video shortens the wait to 2 minutes; Sekonds is left as it is.
        Minutes = 2;
    }
}
