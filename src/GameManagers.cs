/*
 * Runs a house-buying screen and the switch between it and walking play. Sel indexes House, and
 * each change of selection rewrites the cost and name texts, toggles the buy, next and cost-colour
 * objects and moves Camera1 to that entry's TransformCamPos. Money and ownership live in
 * PlayerPrefs: the balance is under Money, and each purchase is a 1 under the house's NameHouse
 * key, so methods reread them instead of holding copies. Rewarded videos shown through Appodeal
 * report back through the listener methods at the end, where a finished video marks House[1] as
 * owned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class GameManagers : MonoBehaviour, IRewardedVideoAdListener

{
    /// <summary>
    /// Shown by Update only while Sel is 1 and House[1] is not yet owned.
    /// </summary>
    public GameObject ReklamaHouse;
    public Text TextMoney;
    public Text TextMoney2;
    /// <summary>
    /// Receives the cost of houses flagged EmptyHouse, which OnSelectHouse shows instead of
    /// TextCostHouse.
    /// </summary>
    public Text TextMoneyEmptyHouse;
    public Text TextCostHouse;
    public Text TextNameHouse;
    public int Money;
    public GameObject Camera1, PlayerCanvas;
    public GameObject ButtonBuy, ObjectByHouse;
    public GameObject ButtonNextBuy, ObjectCostOrange, ObjectCostBlue;
    /// <summary>
    /// Per-house settings filled in the Inspector. NameHouse doubles as the PlayerPrefs key that
    /// records ownership, so renaming it makes a bought house read as unowned. EmptyHouse switches
    /// the selection UI to the next button and blue cost and, once the house is owned, enables
    /// BoxColliderEmpty.
    /// </summary>
    [System.Serializable]
    public class HouseClass
    {
        public string NameHouse, NameHouseENG;
        public int CostHouse;
        public Transform TransformCamPos;
        public bool EmptyHouse;
        public GameObject House;
        public GameObject BoxColliderEmpty;
    }
    /// <summary>
    /// Order matters: index 0 follows the houseEmpty1 pref, index 1 is the house unlocked by a
    /// rewarded video and index 2 is the one SelectHouse shows.
    /// </summary>
    public HouseClass[] House;
    /// <summary>
    /// Index of the shown house; OnSelectHouse keeps it between 0 and House.Length - 1.
    /// </summary>
    public int Sel;
    public GameObject Player, MenuPause;
    /// <summary>
    /// Indexed by house number through OnResetVib(Sel), so it needs at least as many entries as
    /// House.
    /// </summary>
    public Image[] ImagesVib;
    public Image VibImage;
    public ControlBuilds _ControlBuilds;
    public float tm;
    public Tutorial _Tutorial;
    public GameObject button;
    // Start is called before the first frame update
    void Start()
    {
     // Restores House[0].EmptyHouse from the value Orenda.Click saves; with no key the Inspector
     // value stays. It has to come before the loop below, which reads EmptyHouse.
     if (PlayerPrefs.HasKey("houseEmpty1"))
        {
            House[0].EmptyHouse = PlayerPrefsX.GetBool("houseEmpty1");
        }
        // Start shows the first house with the non-empty layout (TextCostHouse, orange cost, buy
        // button) whatever its EmptyHouse flag.
        TextCostHouse.text = House[Sel].CostHouse.ToString();
        // Lang 0 picks NameHouse and 1 picks NameHouseENG; any other value leaves the text as it
        // was.
        if (PlayerPrefs.GetInt("Lang") == 0) 
        {
            TextNameHouse.text = House[Sel].NameHouse.ToString();
        }
        if (PlayerPrefs.GetInt("Lang") == 1)
        {
            TextNameHouse.text = House[Sel].NameHouseENG.ToString();
        }
        ButtonBuy.SetActive(true);
        ButtonNextBuy.SetActive(false);
        ObjectCostOrange.SetActive(true);
        ObjectCostBlue.SetActive(false);
       Camera1.transform.position = House[Sel].TransformCamPos.position;
        TextMoney.text = PlayerPrefs.GetInt("Money").ToString();
        TextMoney2.text = PlayerPrefs.GetInt("Money").ToString();
        // GetInt gives 0 for a missing key, so a house never bought reads as unowned and keeps its
        // buy button.
        if (PlayerPrefs.GetInt(House[Sel].NameHouse) == 1)
        {
            ButtonBuy.SetActive(false);
            ButtonNextBuy.SetActive(false);
        }
        // Owned houses flagged EmptyHouse get their BoxColliderEmpty enabled; nothing here turns
        // it off again.
        for (int i=0; i< House.Length; i++)
        {
            if (PlayerPrefs.GetInt(House[i].NameHouse) == 1 && House[i].EmptyHouse)
            {
                House[i].BoxColliderEmpty.SetActive(true);
            }
        }
        // Registers this object so rewarded-video events from Appodeal arrive at the listener
        // methods below.
        Appodeal.setRewardedVideoCallbacks(this);
        if (PlayerPrefs.GetInt("Lang") == 0) 
        {
            TextNameHouse.text = House[Sel].NameHouse.ToString();
        }
        if (PlayerPrefs.GetInt("Lang") == 1)
        {
            TextNameHouse.text = House[Sel].NameHouseENG.ToString();
        }
    }
   
    /// <summary>
    /// Moves the VibImage marker onto the anchored position of ImagesVib[num]; a num past the
    /// array's end throws IndexOutOfRangeException.
    /// </summary>
    public void OnResetVib(int num)
    {
        VibImage.rectTransform.anchoredPosition = ImagesVib[num].rectTransform.anchoredPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Ownership is reread each frame, so the panel hides on the frame after
        // onRewardedVideoFinished saves House[1]. Example: Sel 1 with key 0 shows it, Sel 2 hides
        // it, and key 1 hides it for every Sel.
        if (PlayerPrefs.GetInt(House[1].NameHouse) == 1)
        {
            ReklamaHouse.SetActive(false);
        }
        else
        {
            if (Sel == 1)
            {
                ReklamaHouse.SetActive(true);
            }
            else
            {
                ReklamaHouse.SetActive(false);
            }
        }
    }
    private void LateUpdate()
    {
        // Below 400 both balance texts turn red, otherwise white: 399 is red, 400 is white. The
        // threshold doesn't depend on any house's cost.
        if (PlayerPrefs.GetInt("Money") < 400)
        {
            TextMoney.color = new Color(1, 0, 0, 1);
            TextMoney2.color = new Color(1, 0, 0, 1);
        }
        else
        {
            TextMoney.color = new Color(1, 1, 1, 1);
            TextMoney2.color = new Color(1, 1, 1, 1);
        }
    }
    /// <summary>
    /// nm 1 leaves the buy screen for play and nm 0 returns to it. Both first refresh the name,
    /// hide every unowned house and move Player to the selected house; any other nm does only that
    /// shared part.
    /// </summary>
    public void OnBackLife(int nm)
    {
        if (PlayerPrefs.GetInt("Lang") == 0)
        {
            TextNameHouse.text = House[Sel].NameHouse.ToString();
        }
        if (PlayerPrefs.GetInt("Lang") == 1)
        {
            TextNameHouse.text = House[Sel].NameHouseENG.ToString();
        }
        // Sets only the x of _ControlBuilds.ImageSelect's anchored position and keeps its y.
        _ControlBuilds.ImageSelect.rectTransform.anchoredPosition = new Vector2(130.7994f, _ControlBuilds.ImageSelect.rectTransform.anchoredPosition.y);
        for (int i =0; i < House.Length; i++)
        {
            if (PlayerPrefs.GetInt(House[i].NameHouse) == 0)
            {
                House[i].House.SetActive(false);
            }
            if (PlayerPrefs.GetInt(House[i].NameHouse) == 1 && House[i].EmptyHouse)
            {
                House[i].BoxColliderEmpty.SetActive(true);
            }
        }
        // Player goes to the x and z of the selected camera point, with y forced to 0.
        Player.transform.position = new Vector3(House[Sel].TransformCamPos.transform.position.x, 0, House[Sel].TransformCamPos.transform.position.z);
        // In play only owned houses stay visible, since the loop above hid the rest.
        if (nm == 1)
        {
            Camera1.SetActive(false);
            ObjectByHouse.SetActive(false);
            PlayerCanvas.SetActive(true);
        }
        if (nm == 0)
        {
            // Back on the buy screen every house is shown again, undoing the hiding above.
            for (int i = 0; i < House.Length; i++)
            {
                 House[i].House.SetActive(true);
            }
            // ButtonNextBuy isn't touched here, so it keeps whatever state it had.
            if (PlayerPrefs.GetInt(House[Sel].NameHouse) == 1)
            {
                ButtonBuy.SetActive(false);
            }
            else
            {
                ButtonBuy.SetActive(true);
            }
            Camera1.SetActive(true);
            ObjectByHouse.SetActive(true);
            PlayerCanvas.SetActive(false);
        }
    }
    /// <summary>
    /// Buys House[Sel] when the balance covers its cost: a balance of 1000 and a cost of 400 saves
    /// 600 and updates both texts. With too little money nothing changes. The method doesn't read
    /// the ownership key itself; it is reached through ButtonBuy, which the other methods hide for
    /// owned houses.
    /// </summary>
    public void OnBuyHouse()
    {
        if (PlayerPrefs.GetInt("Money") >= House[Sel].CostHouse)
        {
            int money = PlayerPrefs.GetInt("Money");
            money -= House[Sel].CostHouse;
            PlayerPrefs.SetInt("Money", money);
            TextMoney.text = PlayerPrefs.GetInt("Money").ToString();
            TextMoney2.text = PlayerPrefs.GetInt("Money").ToString();
            ButtonBuy.SetActive(false);
            ButtonNextBuy.SetActive(false);
            // Only houses not flagged EmptyHouse add to _Tutorial.countHouse; Orenda.Click adds to
            // the same countHouse key for House[0].
            if (House[Sel].EmptyHouse == false)
            {
                _Tutorial.countHouse += 1;
                PlayerPrefs.SetInt("countHouse", _Tutorial.countHouse);
            }
            // Ownership is written after the balance, under the house's NameHouse key.
            PlayerPrefs.SetInt(House[Sel].NameHouse, 1);
        }
    }
    /// <summary>
    /// LR 0 steps left and LR 1 steps right. At either end Sel stays put and only the ownership
    /// check at the bottom runs: with 3 houses, Sel 2 and LR 1 leave Sel at 2. Other LR values also
    /// run only that check.
    /// </summary>
    public void OnSelectHouse(int LR)
    {
        if (LR == 0)
        {
            if (Sel > 0)
            {
                Sel -= 1;
                // A normal house shows its cost in TextCostHouse with the orange cost and the buy
                // button; an EmptyHouse shows it in TextMoneyEmptyHouse with the blue cost and the
                // next button.
                if (House[Sel].EmptyHouse == false)
                {
                    TextCostHouse.text = House[Sel].CostHouse.ToString();
                    if (PlayerPrefs.GetInt("Lang") == 0)
                    {
                        TextNameHouse.text = House[Sel].NameHouse.ToString();
                    }
                    if (PlayerPrefs.GetInt("Lang") == 1)
                    {
                        TextNameHouse.text = House[Sel].NameHouseENG.ToString();
                    }
                    ButtonBuy.SetActive(true);
                    ButtonNextBuy.SetActive(false);
                    ObjectCostOrange.SetActive(true);
                    ObjectCostBlue.SetActive(false);
                    Camera1.transform.position = House[Sel].TransformCamPos.position;
                }
                else
                {
                    TextMoneyEmptyHouse.text = House[Sel].CostHouse.ToString();
                    if (PlayerPrefs.GetInt("Lang") == 0)
                    {
                        TextNameHouse.text = House[Sel].NameHouse.ToString();
                    }
                    if (PlayerPrefs.GetInt("Lang") == 1)
                    {
                        TextNameHouse.text = House[Sel].NameHouseENG.ToString();
                    }
                    ButtonBuy.SetActive(false);
                    ButtonNextBuy.SetActive(true);
                    ObjectCostOrange.SetActive(false);
                    ObjectCostBlue.SetActive(true);
                    Camera1.transform.position = House[Sel].TransformCamPos.position;
                }
            }
        }
      
        // Mirrors the left step, bounded by the last index.
        if (LR == 1)
        {
            if (Sel < House.Length-1)
            {
                Sel += 1;
                if (House[Sel].EmptyHouse == false)
                {
                    TextCostHouse.text = House[Sel].CostHouse.ToString();
                    if (PlayerPrefs.GetInt("Lang") == 0)
                    {
                        TextNameHouse.text = House[Sel].NameHouse.ToString();
                    }
                    if (PlayerPrefs.GetInt("Lang") == 1)
                    {
                        TextNameHouse.text = House[Sel].NameHouseENG.ToString();
                    }
                    ButtonBuy.SetActive(true);
                    ButtonNextBuy.SetActive(false);
                    ObjectCostOrange.SetActive(true);
                    ObjectCostBlue.SetActive(false);
                    Camera1.transform.position = House[Sel].TransformCamPos.position;
                }
                else
                {
                    TextMoneyEmptyHouse.text = House[Sel].CostHouse.ToString();
                    if (PlayerPrefs.GetInt("Lang") == 0)
                    {
                        TextNameHouse.text = House[Sel].NameHouse.ToString();
                    }
                    if (PlayerPrefs.GetInt("Lang") == 1)
                    {
                        TextNameHouse.text = House[Sel].NameHouseENG.ToString();
                    }
                    ButtonBuy.SetActive(false);
                    ButtonNextBuy.SetActive(true);
                    ObjectCostOrange.SetActive(false);
                    ObjectCostBlue.SetActive(true);
                    Camera1.transform.position = House[Sel].TransformCamPos.position;
                }
            }
        }
        // Runs after either step and overrides the buttons. Owned hides both; unowned turns
        // ButtonBuy on, so an unowned EmptyHouse ends with ButtonBuy and ButtonNextBuy both
        // active.
        if (PlayerPrefs.GetInt(House[Sel].NameHouse) == 1)
        {
            ButtonBuy.SetActive(false);
            ButtonNextBuy.SetActive(false);
        }
        else
        {
            ButtonBuy.SetActive(true);
        }
        // Moves the marker to the new Sel.
        OnResetVib(Sel);
    }
    /// <summary>
    /// nm 0 opens the pause menu and leaves Time.timeScale unchanged. 1 sets timeScale to 1 and
    /// closes the menu. 2 sets timeScale to 1 and shows a rewarded video while the menu stays open.
    /// 3 leaves for the Menu scene.
    /// </summary>
    public void OnPauseMenu(int nm)
    {
        if (nm == 0)
        {
            MenuPause.SetActive(true);
        }
        if (nm == 1)
        {
            Time.timeScale = 1f;
            MenuPause.SetActive(false);
        }
        if (nm == 2)
        {
            Time.timeScale = 1f;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        if (nm == 3)
        {
            Time.timeScale = 1f;
            // MusicFone keeps its object with DontDestroyOnLoad, so it is destroyed here rather
            // than carried into the Menu scene.
            Destroy(GameObject.Find("MusicFone"));
            SceneManager.LoadScene("Menu");
        }
    }
    /// <summary>
    /// The load, fail, shown and closed callbacks only log; the reward is handled in
    /// onRewardedVideoFinished.
    /// </summary>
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
    /// <summary>
    /// finished is ignored; a completed video is handled in onRewardedVideoFinished.
    /// </summary>
    public void onRewardedVideoClosed(bool finished)
    {
        print("Video closed");
    }
    /// <summary>
    /// The reward always unlocks House[1], the ad house, whatever Sel is. It is counted only if it was
    /// not owned yet, and only the counter check looks at Sel.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
        ButtonBuy.SetActive(false);
        ButtonNextBuy.SetActive(false);
        if (House[Sel].EmptyHouse == false && PlayerPrefs.GetInt(House[1].NameHouse) == 0)
        {
            _Tutorial.countHouse += 1;
            PlayerPrefs.SetInt("countHouse", _Tutorial.countHouse);
        }
        PlayerPrefs.SetInt(House[1].NameHouse, 1);
    }
    /// <summary>
    /// Toggles Lang between 0 and 1, with the switched flag stopping the second check from undoing
    /// the first, then refreshes the house name: Lang 0 becomes 1 and shows NameHouseENG. A Lang
    /// outside 0 and 1 stays unchanged and the name isn't rewritten.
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
        if (PlayerPrefs.GetInt("Lang") == 0)
        {
            TextNameHouse.text = House[Sel].NameHouse.ToString();
        }
        if (PlayerPrefs.GetInt("Lang") == 1)
        {
            TextNameHouse.text = House[Sel].NameHouseENG.ToString();
        }
    }
    /// <summary>
    /// Shows House[2] in the non-empty layout and moves the camera there without changing Sel, so a
    /// later OnBuyHouse or OnSelectHouse still works from the old Sel.
    /// </summary>
    public void SelectHouse()
    {
        TextCostHouse.text = House[2].CostHouse.ToString();
        if (PlayerPrefs.GetInt("Lang") == 0)
        {
            TextNameHouse.text = House[2].NameHouse.ToString();
        }
        if (PlayerPrefs.GetInt("Lang") == 1)
        {
            TextNameHouse.text = House[2].NameHouseENG.ToString();
        }
        ButtonBuy.SetActive(true);
        ButtonNextBuy.SetActive(false);
        ObjectCostOrange.SetActive(true);
        ObjectCostBlue.SetActive(false);
        Camera1.transform.position = House[2].TransformCamPos.position;
    }
    public void OnBuyReklamaHouse()
    {
        // Registers this object again right before showing, so the reward reaches
        // onRewardedVideoFinished here.
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }


}
