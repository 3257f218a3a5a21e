/*
 * Drives the build menu. Picking a category fills the item buttons with that category's entries,
 * and picking an item shows its price. Buying an item turns it into a preview that the player
 * rotates and then places or cancels. Placing charges the stored "Money" balance, clones the
 * preview into a solid saved object, counts it on the Orenda component, and hides the preview
 * again. LastEnableObject, ObjectSelectDetal and TextCost carry the state between these calls, and
 * TextCost's text is parsed back as the price. A rewarded video adds money when funds are short,
 * and menu calls made outside the build area highlight empty houses for four seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
public class ControlBuilds : MonoBehaviour , IRewardedVideoAdListener {
	/// <summary>
	/// One buyable entry: NamePrefab is matched against a clicked item button's name, and Cost is
	/// shown in TextCost and later charged.
	/// </summary>
	[System.Serializable]
	public class ItemClass{
		public string NamePrefab;
		public GameObject 		Prefab;
		public Sprite  			SpritePrefab;
		public int Cost;			
    }
	/// <summary>
	/// A category whose NameItems must equal its category button's name; its entries go onto
	/// ButtonsBuildMenu and TextCostButtons by index, so it needs no more entries than there are
	/// buttons.
	/// </summary>
	[System.Serializable]
	public class ItemsClass{
		public string NameItems;
		public ItemClass[] ItemClass;			
    }
	public ItemsClass[] Items;
	public Button[] ButtonsBuildMenu;
	public Text[] TextCostButtons;
	/// <summary>
	/// The preview being placed, or null when nothing is being placed; every rotate, spawn and
	/// cancel path checks it first.
	/// </summary>
	public GameObject LastEnableObject;
	public GameObject MenuObject;
	//Кнопка и интерфейс строительны объектов
	public GameObject ObjectButtonHouseBuild;
	public GameObject ObjectButtonInterer;
	public GameObject InterfaceButBuild;
	//Кнопки и интерфейс строительны объектов
	public GameObject ObjectButBuilds;
	public GameObject LastButton;
	public AudioSource _AudioSource;
	public AudioClip	clipStroi;
	public GameObject ButtonInventory;
	public GameObject InterfaceInventory;
	public PilesosAndScrebok _PilesosAndScrebok;
	public TriggerStroy _TriggerStroy;
    public string[] NamesWindows;
    public string[] NamesDoors;

    public GameObject TextWarningBuild;
    public GameManagers _GameManagers;
    /// <summary>
    /// Highlight timer: TmGo set to 1 makes Update count tm up to 4 seconds, after which both
    /// return to 0.
    /// </summary>
    public float tm;
    public float TmGo;
	//выбранный обьект для использования
	public GameObject ButtonUseDetal;
	public Image ImageIconDetal;
	public Text TextNameDet;
	public GameObject ObjectSelectDetal;
	public Image ImageSelect;//Изображение отображающее режим(строительства обьектов или интерьера)
	//интерфейс кнопок с режимом движения объекта
	public GameObject InterfaceButBuilds;
	public GameObject InterfaceButBuildsDestroy;
	public bool EnableRay;
	public GameObject ImageButRotate;
	public SaveLoad _SaveLoad;
	public GameObject ParentDetals;
	public Slider SliderDistance;
	public GameObject PosSpawn;
	public Text TextCost;
	public GameObject ObjectReklama;
	// Use this for initialization
	void Start () {
        // Registers for rewarded video callbacks; OnGoGetMoney registers again before each show.
        Appodeal.setRewardedVideoCallbacks(this);
	}
    // Called when a rewarded video has loaded
    public void onRewardedVideoLoaded()
    {
        print("Video loaded");
    }

    // Called when an ad request failed to load
    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }

    // Called when an ad is shown
    public void onRewardedVideoShown()
    {
        print("Video shown");
    }

    // Called when an ad is closed
    public void onRewardedVideoClosed(bool finished)
    {
        print("Video closed");
    }

    // Called when an ad finished, grants the reward
    public void onRewardedVideoFinished(int amount, string name)
    {
        // Adds 1200 to the stored balance, refreshes both money labels and recolours the price.
        // For example, 500 + 1200 = 1700 against a cost of 1500 turns TextCost white. amount and
        // name are not used.
        int money = PlayerPrefs.GetInt("Money");
        money = money + 1200;
        PlayerPrefs.SetInt("Money", money);
        _GameManagers.TextMoney.text = PlayerPrefs.GetInt("Money").ToString();
        _GameManagers.TextMoney2.text = PlayerPrefs.GetInt("Money").ToString();
        if (PlayerPrefs.GetInt("Money") >= System.Convert.ToInt32(TextCost.text))
        {
            TextCost.color = new Color(1, 1, 1, 1);
        }
        else
        {
            TextCost.color = new Color(1, 0, 0, 1);
        }
        ObjectReklama.SetActive(false);
    }
	/// <summary>
	/// Shows a rewarded video; the reward arrives later through onRewardedVideoFinished.
	/// </summary>
	public void OnGoGetMoney () {
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    void LateUpdate()
	{
		// Runs after Update each frame and keeps the spawn point's local z equal to the slider
		// value, leaving x and y as they are.
		PosSpawn.transform.localPosition = new Vector3 (PosSpawn.transform.localPosition.x , PosSpawn.transform.localPosition.y , SliderDistance.value);
	}
	// Update is called once per frame
	void Update () {
        // Hides the empty-house highlights once four seconds have passed since a menu call made
        // outside the build area switched them on.
        if (TmGo == 1)
        {
            tm += Time.deltaTime;
            if (tm >= 4)
            {
                for (int i = 0; i < _GameManagers.House.Length; i++)
                {
                    if (_GameManagers.House[i].EmptyHouse == true)
                    {
                        _GameManagers.House[i].BoxColliderEmpty.GetComponent<MeshRenderer>().enabled = false;
                    }
                }
                tm = 0;
                TmGo = 0;
            }

        }
    }
	/// <summary>
	/// nm 0 turns the preview 45 degrees around y and nm 1 turns it back 45; any other value, or no
	/// preview, does nothing.
	/// </summary>
	public void OnRotateOB(int nm){
		if (LastEnableObject != null) {
			if (nm == 0) {					
				LastEnableObject.transform.rotation = Quaternion.Euler ((LastEnableObject.transform.eulerAngles.x), LastEnableObject.transform.eulerAngles.y + 45, LastEnableObject.transform.eulerAngles.z); 
			}
			if (nm == 1) {					
				LastEnableObject.transform.rotation = Quaternion.Euler ((LastEnableObject.transform.eulerAngles.x), LastEnableObject.transform.eulerAngles.y - 45, LastEnableObject.transform.eulerAngles.z); 
			}
		}
	}
	/// <summary>
	/// Dispatches the placement buttons by string: "Spawn", "Cancel", "Rotate" and "Smen"; any
	/// other string does nothing. Spawn needs the player inside the build trigger and a preview
	/// whose OnTriggerShader reports no overlap.
	/// </summary>
	public void ButtonInterfaceSpawn(string typeBut){
		if (typeBut == "Spawn" && _TriggerStroy.IsTrigger == true && LastEnableObject != null && LastEnableObject.GetComponent<OnTriggerShader>().IsTrigger == false) {					
			ObjectButBuilds.SetActive (true);
			int money = PlayerPrefs.GetInt("Money");
			// Deducts the price that OnEnableObject wrote into TextCost without checking the
			// balance, which OnUseDet already did. For example, 2000 - 750 leaves 1250.
			money = money - System.Convert.ToInt32(TextCost.text);
			PlayerPrefs.SetInt("Money", money);
			_GameManagers.TextMoney.text = PlayerPrefs.GetInt("Money").ToString();
			_GameManagers.TextMoney2.text = PlayerPrefs.GetInt("Money").ToString();

            // Wall becomes 1 for a window name and 2 for a door name; the door loop runs second,
            // so a name in both lists gives 2.
            int Wall = 0;
            for (int i = 0; i < NamesWindows.Length; i++)
            {
                if (LastEnableObject.name == NamesWindows[i])
                {
                    Wall = 1;
                    break;
                }
            }
            for (int i = 0; i < NamesDoors.Length; i++)
            {
                if (LastEnableObject.name == NamesDoors[i])
                {
                    Wall = 2;
                    break;
                }
            }
            ImageButRotate.SetActive (false);				
			_AudioSource.clip = clipStroi;
			_AudioSource.Play ();
			GameObject Ob1;
            // The placed object is a copy at the preview's pose, so the preview itself can be
            // hidden and reused.
            Ob1 = Instantiate(LastEnableObject, LastEnableObject.transform.position, LastEnableObject.transform.rotation);
			Destroy (Ob1.GetComponent<RayControl> ());
			if (Ob1.transform.childCount > 0) {
				if (Ob1.transform.GetChild (0).gameObject.GetComponent<OnDoor> ()) {
					Ob1.transform.GetChild (0).gameObject.GetComponent<OnDoor> ().gameObject.layer = 0;
				}
			}
			Ob1.GetComponent<OnTriggerShader>().enabled = false;
			OnTriggerShader Ob = Ob1.GetComponent<OnTriggerShader>();
			// Only materials[0] of each listed renderer gets the plain shader, chosen by
			// IsStandartShader; Shader.Find returns null for shaders not included in the build.
			for (int i = 0; i < Ob.MatsRend.Length; i++)
            {
				if (Ob.IsStandartShader == false) {
                    
					Ob.MatsRend [i].materials[0].shader = Shader.Find ("Mobile/Diffuse");
				}
				if (Ob.IsStandartShader == true) {
					Ob.MatsRend [i].materials[0].shader = Shader.Find ("Standard");
				}
			}
            
            Ob1.GetComponent<OnTriggerShader>().enabled = false;
            // Counts the placement on the Orenda of the object tagged "Stroi" according to the
            // copy's tag. type1, type2, type3 and WindowGraz bump their counters, PolGraz enables
            // WindowGraz and counts as a floor, and other tags count nothing.
            if (Ob1.gameObject.tag != "PolGraz")
            {
                if (Ob1.gameObject.tag == "type1")
                {
                    GameObject.FindGameObjectWithTag("Stroi").GetComponent<Orenda>().type1A++;
                }
                else if(Ob1.gameObject.tag == "type2")
                {
                    GameObject.FindGameObjectWithTag("Stroi").GetComponent<Orenda>().type2A++;
                }else if (Ob1.gameObject.tag == "type3")
                {
                    GameObject.FindGameObjectWithTag("Stroi").GetComponent<Orenda>().type3A++;
                }else if(Ob1.gameObject.tag == "WindowGraz")
                {
                    GameObject.FindGameObjectWithTag("Stroi").GetComponent<Orenda>().wallsA++;
                }
            }
            else
            {
                Ob1.gameObject.GetComponent<WindowGraz>().enabled = true;
                Ob1.gameObject.layer = 0;
                GameObject.FindGameObjectWithTag("Stroi").GetComponent<Orenda>().floorsA++;
            }

            // Makes the copy's colliders solid; a mesh collider must stop being a trigger before
            // it can be made non-convex, because Unity allows only convex mesh colliders as
            // triggers.
            Ob1.layer = 0;
			if (Ob1.GetComponent<BoxCollider>()) {
				Ob1.GetComponent<BoxCollider>().isTrigger = false;
			}
			if (Ob1.GetComponent<CapsuleCollider>()) {
				Ob1.GetComponent<CapsuleCollider>().isTrigger = false;
			}
			if (Ob1.GetComponent<MeshCollider>()) {
				Ob1.GetComponent<MeshCollider>().isTrigger = false;
				Ob1.GetComponent<MeshCollider>().convex = false;
			}
            // Child box colliders listed in BoxColliderObjects are made solid too when
            // IsChildCollider is set.
            if (Ob1.GetComponent<OnTriggerShader>().IsChildCollider == true)
            {
                for (int i = 0; i < Ob1.GetComponent<OnTriggerShader>().BoxColliderObjects.Length; i++)
                {
                    Ob1.GetComponent<OnTriggerShader>().BoxColliderObjects[i].GetComponent<BoxCollider>().isTrigger = false;
                }
            }
            // Saves the copy, then parks the preview under ParentDetals, hides it and clears
            // LastEnableObject so the next purchase starts fresh.
            _SaveLoad.OnSaveObject (Ob1);
			LastEnableObject.transform.SetParent (ParentDetals.transform);
			LastEnableObject.SetActive (false);
			LastEnableObject = null;
		}
		// Drops the preview without charging and brings back the build buttons.
		if (typeBut == "Cancel") {
			ImageButRotate.SetActive (false);				
			if (LastEnableObject != null) {
				LastEnableObject.transform.SetParent (ParentDetals.transform);
				LastEnableObject.SetActive (false);
				LastEnableObject = null;
				ObjectButBuilds.SetActive (true);
			}
		}
		// Turns the preview a quarter turn around y, keeping x and z.
		if (typeBut == "Rotate") {
			if (LastEnableObject != null) {
				LastEnableObject.transform.rotation = Quaternion.Euler ((LastEnableObject.transform.eulerAngles.x), LastEnableObject.transform.eulerAngles.y + 90, LastEnableObject.transform.eulerAngles.z);
			}
		}
        // Drops the preview like Cancel, sets EnableRay and swaps the build buttons for the
        // destroy interface.
        if (typeBut == "Smen")
        {
            ImageButRotate.SetActive(false);
            EnableRay = true;
            if (LastEnableObject != null)
            {
                LastEnableObject.transform.SetParent(ParentDetals.transform);
                LastEnableObject.SetActive(false);
                LastEnableObject = null;
                ObjectButBuilds.SetActive(true);
            }
            InterfaceButBuilds.SetActive(false);
            InterfaceButBuildsDestroy.SetActive(true);
        }

    }
    /// <summary>
    /// Hides every item button so that a category fills only the slots it needs.
    /// </summary>
    public void OnObnulButtons(){
		for (int i = 0; i < ButtonsBuildMenu.Length; i++) {								
			ButtonsBuildMenu [i].gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Opens the house-building tab only inside the build trigger with the inventory closed, moving
	/// ImageSelect to the first tab. Outside the trigger it shows a warning, highlights houses
	/// whose NameHouse key is 1 and that are empty, and starts the 4-second timer.
	/// </summary>
	public void OnMenuObject(bool _truefalse){
        
        OnObnulButtons ();
        EnableRay = false;
		if (_TriggerStroy.IsTrigger == true) {	
			if (_PilesosAndScrebok.InterfaceInventory.activeSelf == false) {
				ImageSelect.rectTransform.anchoredPosition = new Vector2 (-129.2998f, ImageSelect.rectTransform.anchoredPosition.y);
				ButtonInventory.SetActive (false);
				InterfaceButBuild.SetActive (true);
				InterfaceButBuildsDestroy.SetActive (false);
				ObjectButtonInterer.SetActive (false);
				ObjectButtonHouseBuild.SetActive (true);
				MenuObject.SetActive (_truefalse);
			}
		} else {
            TextWarningBuild.SetActive(true);
            for (int i = 0; i < _GameManagers.House.Length; i++)
            {
                if (PlayerPrefs.GetInt(_GameManagers.House[i].NameHouse) == 1)
                {
                    if (_GameManagers.House[i].EmptyHouse == true)
                    {
                        
                        _GameManagers.House[i].BoxColliderEmpty.GetComponent<MeshRenderer>().enabled = true;
                        
                    }
                }
            }
            TmGo = 1;
        }
	}
	/// <summary>
	/// Same flow as OnMenuObject for the interior tab; only ImageSelect's x and the visible button
	/// group differ.
	/// </summary>
	public void OnMenuObject2(bool _truefalse){

        
        OnObnulButtons ();
		EnableRay = false;
		if (_TriggerStroy.IsTrigger == true) {
			if (_PilesosAndScrebok.InterfaceInventory.activeSelf == false) {
				ImageSelect.rectTransform.anchoredPosition = new Vector2 (-43.79984f , ImageSelect.rectTransform.anchoredPosition.y);
				ButtonInventory.SetActive (false);
				InterfaceButBuild.SetActive (true);
				InterfaceButBuildsDestroy.SetActive (false);
				ObjectButtonHouseBuild.SetActive (false);
				ObjectButtonInterer.SetActive (true);
				MenuObject.SetActive (_truefalse);
			}
		} else {
            TextWarningBuild.SetActive(true);
            for (int i = 0; i < _GameManagers.House.Length; i++)
            {
                if (PlayerPrefs.GetInt(_GameManagers.House[i].NameHouse) == 1 && _GameManagers.House[i].EmptyHouse == true)
                {
                    _GameManagers.House[i].BoxColliderEmpty.GetComponent<MeshRenderer>().enabled = true;
                }
            }
            TmGo = 1;
        }
	}
	/// <summary>
	/// Switches to life mode by moving ImageSelect to the third tab, hiding both build interfaces
	/// and showing the inventory button.
	/// </summary>
	public void OnModeLife(){
					ImageSelect.rectTransform.anchoredPosition = new Vector2 (43.2994f, ImageSelect.rectTransform.anchoredPosition.y);
					InterfaceButBuild.SetActive (false);
					InterfaceButBuildsDestroy.SetActive (false);
		ButtonInventory.SetActive (true);
	}
	/// <summary>
	/// Takes the title from the button's first child Text. It tints this button green and resets
	/// the previous one to white, then fills the slots of the matching category. Each slot is
	/// renamed to its prefab's name, and OnEnableObject compares that name with NamePrefab, so the
	/// two must agree.
	/// </summary>
	public void OnEnableMenuObject(GameObject _object){
		ButtonInventory.SetActive (false);
		OnObnulButtons ();
		ButtonUseDetal.SetActive (false);
		ImageIconDetal.enabled = false;
		//Текст заголовка выбраной модели
		TextNameDet.text = _object.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text.ToUpper();
		if (LastButton != null) {
			LastButton.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		}
		LastButton = _object;
		_object.GetComponent<Image> ().color = new Color (112 / 255f, 1, 107 / 255f, 1);
		for (int i = 0; i < Items.Length; i++) {
			if (Items [i].NameItems == _object.name) {
				for (int j = 0; j < Items [i].ItemClass.Length; j++) {
					ButtonsBuildMenu [j].name = Items [i].ItemClass [j].Prefab.name;
					ButtonsBuildMenu [j].GetComponent<Image> ().sprite = Items [i].ItemClass [j].SpritePrefab;
					TextCostButtons [j].text = Items [i].ItemClass [j].Cost.ToString ();
					ButtonsBuildMenu [j].gameObject.SetActive (true);
				}
				break;
			}
		}
	}
	/// <summary>
	/// Finds the entry whose NamePrefab equals the button name and hides the current preview. It
	/// stores the prefab as the selection and shows the cost, red when Money is below it. The break
	/// leaves only the inner loop, so a later category with the same name wins.
	/// </summary>
	public void OnEnableObject(GameObject _object){
		for (int i = 0; i < Items.Length; i++) {
			for (int j = 0; j < Items [i].ItemClass.Length; j++) {
				if (Items [i].ItemClass [j].NamePrefab == _object.name) {
					if (LastEnableObject != null) {
						LastEnableObject.SetActive (false);
					}
					ObjectSelectDetal = Items [i].ItemClass [j].Prefab;
					ImageIconDetal.sprite = Items [i].ItemClass [j].SpritePrefab;
					TextCost.text = Items [i].ItemClass [j].Cost.ToString ();
					if (PlayerPrefs.GetInt ("Money") < Items [i].ItemClass [j].Cost) {
						TextCost.color = new Color (1, 0, 0, 1);
					} else {
						TextCost.color = new Color (1, 1, 1, 1);
					}
					ButtonUseDetal.SetActive (true);
					ImageIconDetal.enabled = true;
					break;
				}
			}
		}
	}
	/// <summary>
	/// Clears both references and closes the menu without hiding an active preview.
	/// </summary>
	public void OnCloseMenuBuilds(){
		LastEnableObject = null;
		ObjectSelectDetal = null;
		MenuObject.SetActive (false);
		ButtonUseDetal.SetActive (false);
		ImageIconDetal.enabled = false;
	}
	/// <summary>
	/// Nothing is charged here; with enough money the selection becomes the preview, and otherwise
	/// the ad offer opens.
	/// </summary>
	public void OnUseDet(){
        if (PlayerPrefs.GetInt("Money") >= System.Convert.ToInt32(TextCost.text))
        {
            ButtonUseDetal.SetActive(false);
            ImageIconDetal.enabled = false;
            // The selected Prefab object itself becomes the preview: it is activated, unparented
            // and given zero rotation. Spawn later copies it and hides it again under
            // ParentDetals.
            LastEnableObject = ObjectSelectDetal;
            LastEnableObject.SetActive(true);
            LastEnableObject.transform.SetParent(null);
            LastEnableObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            ObjectSelectDetal = null;
            MenuObject.SetActive(false);
            ObjectButBuilds.SetActive(false);
            ImageButRotate.SetActive(true);
        }
        else
        {
            ObjectReklama.SetActive(true);
        }
	}
}
