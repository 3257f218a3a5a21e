/*
 * Runs the player's interaction loop. Each physics step a forward ray from RayObject sorts what is
 * aimed at into Tags and the Last* references, OnUseButton acts on that Tags value, and Update
 * runs the timed cleaning of the aimed LastGraz object. Pilesos and Skrebok are shared state
 * codes: the button handlers write them, Update reads them, and FixedUpdate pushes them to the
 * Animator. They are 0 after a tool is put away, 1 while a tool is held or idle, and 2 while
 * cleaning. Cleaning drains the object's FadeA and adds the same amount to MonetZapoln; a finished
 * object may spawn a bag worth that sum, which can be carried to a Musorka object and turned into
 * money saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PilesosAndScrebok : MonoBehaviour {
    public RaycastHit hit; //переменная хранящая в себе данные о том, во что попал луч
    public float Distance; //расстояние на которое будет протянут луч
       /// <summary>
       /// Holds which tool is out: "Pilesos", "Skrebok" or the empty string for none. Tools and
       /// bags lying in the world can be taken only while it is empty, and cleaning starts only
       /// when it matches the aimed tag.
       /// </summary>
       public string ModePilesosScreb;
           public Transform RayObject; //объект из которого будет выпущен луч

    /// <summary>
    /// Set by FixedUpdate from the tag of whatever the ray hits, and cleared when nothing usable is
    /// aimed at. OnUseButton picks its action by this value, so it is at most one physics step old
    /// when a button is pressed.
    /// </summary>
    public string Tags;
   
    /// <summary>
    /// 1 while the ray rests on a PolGraz or WindowGraz object and 0 otherwise; OnUseButton starts
    /// cleaning only when it is 1.
    /// </summary>
    public int YesWR;
    public Animator _Animator;
    public int Pilesos;
    public int Skrebok;

    public GameObject ButtonUse;
    public GameObject ButtonBackSP;
    public GameObject ObjectLoad;
    public GameObject ButtonsObjectBuilds;
    public GameObject OBSkrebok;
    public GameObject OBPilesos;
    public Text TextProcent;
    public Image ImageLoad;
    
    /// <summary>
    /// Object being aimed at or cleaned. Whenever FixedUpdate drops it, it first sets that object's
    /// StopGR back to 0.
    /// </summary>
    public GameObject LastGraz;
    public GameObject LastSkrebPilesos;

    public ControlBuilds _ControlBuilds;

      public AudioSource _AudioSource;

    public AudioClip ClipSkerebok;
    public AudioClip ClipPilesos;

    public GameObject PrefabPacket;
    public GameObject SpawnPacket;
    /// <summary>
    /// Bag that is looked at or carried. A carried bag is on layer 2, which is how FixedUpdate
    /// tells the two apart.
    /// </summary>
    public GameObject LastPacket;
    /// <summary>
    /// Running total of FadeA drained during the current cleaning; it becomes the bag's value when
    /// the object is finished.
    /// </summary>
    public float MonetZapoln;
    public GameManagers _GameManagers;

         public GameObject ObjectCircleAim;
    public Image ImageCircle2;
    public Image ImageButHand;
    public Image ImageButPilesos;
    public Image ImageButSkrebok;


      public Sprite SpriteHandYes;
    public Sprite SpriteHandNo;

    public Sprite SpritePilesosYes;
    public Sprite SpritePilesosNo;

      public Sprite SpriteSkrebokYes;
    public Sprite SpriteSkrebokNo;
    /// <summary>
    /// Cleaning rate. FadeA drops by speed * 2 per second, so with 5 a FadeA of 100 is drained in
    /// 10 seconds.
    /// </summary>
    public float speed = 5f;
    public GameObject ButtonInventory;
    public GameObject InterfaceInventory;

    public GameObject LastDoor;
 
    void Start () {
    }

    // Update is called once per frame
    void Update () {

        // Cleaning runs only while one tool is in state 2. The inner checks end it when FadeA is
        // used up or the object is no longer aimed at.
        if (Pilesos == 2 || Skrebok == 2) {
            if (LastGraz != null) {
                if (LastGraz.GetComponent<WindowGraz> ().FadeA > 0) {

                    if (Pilesos == 2) {
                        // Restarts the clip whenever it ends, so the sound lasts for the whole
                        // cleaning.
                        if (!_AudioSource.isPlaying) {
                            _AudioSource.clip = ClipPilesos;
                            _AudioSource.Play ();
                        }
                    }

                    if (Skrebok == 2) {
                        if (!_AudioSource.isPlaying) {
                            _AudioSource.clip = ClipSkerebok;
                            _AudioSource.Play ();
                        }
                    }
                    ButtonBackSP.SetActive (false);
                                           ImageCircle2.gameObject.SetActive(true);

                                           // StopGR 1 marks the object as being worked on. The
                                           // finish branch below and every release path in
                                           // FixedUpdate set it back to 0.
                                           LastGraz.GetComponent<WindowGraz>().StopGR = 1;
                    LastGraz.GetComponent<WindowGraz> ().FadeA -= (Time.deltaTime * speed * 2f);

                    // The readout treats FadeA as counting down from 100. At a FadeA of 37.6 it
                    // shows 62% and the ring below fills to 0.624.
                    TextProcent.text = Mathf.RoundToInt (100f - LastGraz.GetComponent<WindowGraz> ().FadeA) + "%";

                    ImageCircle2.fillAmount = (100f - LastGraz.GetComponent<WindowGraz> ().FadeA) / 100f;

                    // Grows by exactly what FadeA lost this frame, so draining an object from 100
                    // to 0 adds about 100.
                    MonetZapoln += (Time.deltaTime * speed * 2f);
                } else {
                    // A bag is spawned only when more than 10 was drained, and smaller totals are
                    // dropped. A total of 55.4 spawns a bag worth 55.
                    if (MonetZapoln > 10f) {
                        GameObject Packet = Instantiate (PrefabPacket, new Vector3 (SpawnPacket.transform.position.x, SpawnPacket.transform.position.y, SpawnPacket.transform.position.z), PrefabPacket.transform.rotation);
                        Packet.GetComponent<Paket> ().MonetZapoln = Mathf.RoundToInt (MonetZapoln);
                    }
                    MonetZapoln = 0;

                                           ImageCircle2.gameObject.SetActive(false);

                    LastGraz.GetComponent<WindowGraz> ().StopGR = 0;
                    // Back to 1, so the tool stays held but idle, and another press of the hand
                    // button is needed to clean the next object.
                    Pilesos = 1;
                    Skrebok = 1;
                }
            } else {
                // FixedUpdate cleared LastGraz when the ray left the object, which ends cleaning
                // here. MonetZapoln keeps its value, because it is cleared only when an object is
                // finished.
                Pilesos = 1;
                Skrebok = 1;

                            // With the Pilesos tool out its clip keeps playing even when idle;
                            // with the Skrebok tool or no tool out the sound is stopped.
                            if (ModePilesosScreb == "Pilesos") {
                            if (!_AudioSource.isPlaying) {
                                _AudioSource.clip = ClipPilesos;
                                _AudioSource.Play ();
                            }
                           } else {
                            _AudioSource.Stop ();
                          }

                                      ImageCircle2.gameObject.SetActive(false);
                ObjectLoad.SetActive(false);
            }
        } else {
             // Same idle sound rule as the branch above, used when no cleaning is active.
             if (ModePilesosScreb == "Pilesos") {
                 if (!_AudioSource.isPlaying) {
                     _AudioSource.clip = ClipPilesos;
                     _AudioSource.Play ();
                 }
             } else {
                 _AudioSource.Stop ();
             }

            ImageCircle2.gameObject.SetActive(false);
            ObjectLoad.SetActive(false);
        }


    }

    /// <summary>
    /// Drops the carried bag and undoes the pick-up in OnUseButton. The bag goes back to layer 0 so
    /// rays hit it again, is unparented from SpawnPacket and is handed back to physics. The back
    /// button is hidden even when no bag is held.
    /// </summary>
    public void OnBackLPButton(){
        if (LastPacket != null) {
            LastPacket.layer = 0;
            LastPacket.transform.SetParent (null);
            LastPacket.GetComponent<Rigidbody> ().useGravity = true;
            LastPacket.GetComponent<Rigidbody> ().isKinematic = false;
            LastPacket.GetComponent<BoxCollider> ().enabled = true;
            LastPacket = null;
            Tags = string.Empty;
        }
        ButtonBackSP.SetActive (false);
    }

    /// <summary>
    /// nm 0 opens the inventory panel. nm 1 closes it, first putting away whichever tool is out by
    /// calling that tool's toggle, which takes the put-away branch because the tool is active.
    /// </summary>
    public void OnOpenCloseInventory(int nm){
        if (nm == 0) {
            ButtonInventory.SetActive (false);
            InterfaceInventory.SetActive (true);
        }
        if (nm == 1) {
            if (OBPilesos.activeSelf) {
                OnPilesosUpDown ();
            }
            if (OBSkrebok.activeSelf) {
                OnSkrebokUpDown ();
            }
            ButtonInventory.SetActive (true);
            InterfaceInventory.SetActive (false);
        }
    }

    /// <summary>
    /// Toggles the Pilesos tool and does nothing while the Skrebok tool is out. Without takenOut,
    /// the second check would see the object this call just activated and put it straight back.
    /// </summary>
    public void OnPilesosUpDown(){
        if (OBSkrebok.activeSelf == false) {
            int takenOut = 0;
            if (OBPilesos.activeSelf == false) {

                                ImageButPilesos.sprite = SpritePilesosYes;

                ModePilesosScreb = "Pilesos";
                OBPilesos.SetActive (true);

                Pilesos = 1;

                Tags = string.Empty;
                takenOut = 1;
            }

            if (takenOut == 0 && OBPilesos.activeSelf == true) {

                                                ImageButPilesos.sprite = SpritePilesosNo;


                OBPilesos.SetActive (false);
                ObjectCircleAim.SetActive (false);

                ModePilesosScreb = string.Empty;

                Tags = string.Empty;
                // Putting the tool away zeroes both codes, not only Pilesos, so the animator sees
                // no tool at all.
                Pilesos = 0;
                Skrebok = 0;
            }
        }
    }

    /// <summary>
    /// Mirror of OnPilesosUpDown for the Skrebok tool; it is blocked while the Pilesos tool is out.
    /// </summary>
    public void OnSkrebokUpDown(){
        if (OBPilesos.activeSelf == false) {
            int takenOut = 0;
            if (OBSkrebok.activeSelf == false) {

                               ImageButSkrebok.sprite = SpriteSkrebokYes;

                ModePilesosScreb = "Skrebok";
                OBSkrebok.SetActive (true);

                Skrebok = 1;

                Tags = string.Empty;
                takenOut = 1;
            }

            if (takenOut == 0 && OBSkrebok.activeSelf == true) {
                                                ImageButSkrebok.sprite = SpriteSkrebokNo;


                OBSkrebok.SetActive (false);
                ObjectCircleAim.SetActive (false);

                ModePilesosScreb = string.Empty;

                Tags = string.Empty;
                Skrebok = 0;
                Pilesos = 0;
            }
        }
    }

    /// <summary>
    /// Acts on the Tags value FixedUpdate last set. The Tags blocks run for any nm. Only the
    /// hand-sprite and cleaning blocks at the end depend on nm: 1 can start cleaning and 0 stops
    /// it.
    /// </summary>
    public void OnUseButton(int nm){
        if (Tags == "Door") {
            LastDoor.GetComponent<OnDoor> ().OnOpenCloseDoor ();
        }
        
            // FixedUpdate sets this tag only while a bag is held, so LastPacket is not null here.
            // The bag's value is added to Money in PlayerPrefs, and both money labels are
            // refreshed from the stored value.
            if (Tags == "Musorka") {
                int money = PlayerPrefs.GetInt ("Money");
                money += LastPacket.GetComponent<Paket> ().MonetZapoln;
                PlayerPrefs.SetInt ("Money", money);

                _GameManagers.TextMoney.text = PlayerPrefs.GetInt ("Money").ToString ();
                _GameManagers.TextMoney2.text = PlayerPrefs.GetInt ("Money").ToString ();

                ButtonUse.SetActive (false);
                ButtonBackSP.SetActive (false);
                Destroy (LastPacket);
                Tags = string.Empty;
                LastPacket = null;
            }

        
            // Picks up the aimed bag: physics off, parented to SpawnPacket at its origin. Layer 2
            // is Unity's Ignore Raycast layer, so the default-mask ray in FixedUpdate passes
            // through the carried bag, and the layer check there keeps the bag from being let go.
            if (Tags == "Paket") {
                ButtonInventory.SetActive (false);
                LastPacket.GetComponent<Rigidbody>().useGravity = false;
                LastPacket.GetComponent<BoxCollider> ().enabled = false;

                LastPacket.GetComponent<Rigidbody> ().isKinematic = true;

                LastPacket.transform.SetParent (SpawnPacket.transform);
                LastPacket.transform.localPosition = Vector3.zero;

                LastPacket.layer = 2;




                ButtonUse.SetActive (false);
                ButtonBackSP.SetActive (true);
            }
        


            // Takes a tool lying in the world, but only when no tool is out. The world copy is
            // hidden and the held one is shown.
            if (Tags == "Pilesos" && ModePilesosScreb == string.Empty) {

                LastSkrebPilesos.SetActive (false);

                      ModePilesosScreb = "Pilesos";
                OBPilesos.SetActive (true);



                ButtonsObjectBuilds.SetActive (false);
                ButtonBackSP.SetActive (true);

                Pilesos = 1;
                Tags = string.Empty;
            }
            if (Tags == "Skrebok" && ModePilesosScreb == string.Empty) {

                LastSkrebPilesos.SetActive (false);


                     ModePilesosScreb = "Skrebok";
                OBSkrebok.SetActive (true);


                ButtonsObjectBuilds.SetActive (false);
                ButtonBackSP.SetActive (true);

                Skrebok = 1;
                Tags = string.Empty;
            }

        if (nm == 1) {
            ImageButHand.sprite = SpriteHandYes;
            // YesWR and Tags come from the ray, so cleaning starts only on an object that fits the
            // held tool: PolGraz for Pilesos, WindowGraz for Skrebok.
            if (YesWR == 1) {
               

                             if (Tags == "PolGraz" && ModePilesosScreb == "Pilesos") {
                              
                                 Pilesos = 2;
                             }

                             if (Tags == "WindowGraz" && ModePilesosScreb == "Skrebok") {
                                 
                                 Skrebok = 2;
                             }
                         }
        }

        // Releasing sets both codes to 1 whatever is held, which stops draining in Update at the
        // current FadeA.
        if (nm == 0) {
            ImageButHand.sprite = SpriteHandNo;
            Pilesos = 1;
            Skrebok = 1;
        }

    }

    /// <summary>
    /// Only this method rewrites Tags, LastGraz, YesWR and the Use button from what the ray hits;
    /// Update and OnUseButton read the result.
    /// </summary>
    void FixedUpdate () {
        _Animator.SetInteger ("Pilesos", Pilesos);
        _Animator.SetInteger ("Skrebok", Skrebok);
        // A bag that was only looked at is let go (a carried one is on layer 2); the ray below takes it
        // again while it is still aimed at.
        if (LastPacket != null && LastPacket.layer != 2) {
            LastPacket = null;
            Tags = string.Empty;
        }

        if (Physics.Raycast (RayObject.transform.position, RayObject.transform.forward, out hit, Distance)) {
            //если луч во что-то попал, то выполняется тело условия
            if (hit.collider) {

                if (hit.collider.gameObject.tag == "Door") {
                    // Door use is offered only while both build interfaces are closed.
                    if (_ControlBuilds.InterfaceButBuild.activeSelf == false && _ControlBuilds.InterfaceButBuildsDestroy.activeSelf == false) {
                        Tags = "Door";

                        ButtonUse.SetActive (true);
                        LastDoor = hit.collider.gameObject;


                    } else {
                        ButtonUse.SetActive (false);
                        LastSkrebPilesos = null;
                    }

                } else if (hit.collider.gameObject.tag == "Musorka") {
                    if (_ControlBuilds.InterfaceButBuild.activeSelf == false) {
                        // A Musorka object is usable only while a bag is held.
                        if (LastPacket != null) {

                            Tags = "Musorka";

                            ButtonUse.SetActive (true);
                        }
                    } else {
                        ButtonUse.SetActive (false);
                        LastSkrebPilesos = null;
                    }
                } else if (hit.collider.gameObject.tag == "Paket") {
                    if (_ControlBuilds.InterfaceButBuild.activeSelf == false) {
                        // A bag can be taken only with no tool out and no bag already referenced.
                        if (ModePilesosScreb == string.Empty) {
                            if (LastPacket == null) {
                                Tags = "Paket";
                                LastPacket = hit.collider.gameObject;

                                ButtonUse.SetActive (true);
                            }

                        }
                    } else {
                        ButtonUse.SetActive (false);
                        LastSkrebPilesos = null;
                    }
                } else if (hit.collider.gameObject.tag == "Pilesos" || hit.collider.gameObject.tag == "Skrebok") {
                    // A tool lying in the world can be taken only with no tool held.
                    if (_ControlBuilds.InterfaceButBuild.activeSelf == false && ModePilesosScreb == string.Empty) {
                        Tags = hit.collider.gameObject.tag;
                        LastSkrebPilesos = hit.collider.gameObject;
                        ButtonUse.SetActive (true);
                    }
                } else if (hit.collider.gameObject.tag == "PolGraz") {
                    // Targeted only with no bag and the build interface closed. The aim circle
                    // shows only when the held tool fits. LastGraz and YesWR are set either way,
                    // so OnUseButton can check the match.
                    if (LastPacket == null && _ControlBuilds.InterfaceButBuild.activeSelf == false) {
                        if (ModePilesosScreb == "Pilesos") {
                            ObjectCircleAim.SetActive (true);

                        }



                        LastGraz = hit.collider.gameObject;
                    
                        Tags = "PolGraz";
                        YesWR = 1;


                    }
                } else if (hit.collider.gameObject.tag == "WindowGraz") {
                    if (LastPacket == null && _ControlBuilds.InterfaceButBuild.activeSelf == false) {
                        if (ModePilesosScreb == "Skrebok") {
                            ObjectCircleAim.SetActive (true);
                        }
                        Tags = "WindowGraz";
                        LastGraz = hit.collider.gameObject;

                        YesWR = 1;



                    }
                } else {
                    // Any other tag ends targeting: the object is released with StopGR 0, and
                    // clearing LastGraz ends any cleaning on Update's next run. The Door, Musorka,
                    // Paket and tool branches above leave LastGraz as it is.
                    ObjectCircleAim.SetActive (false);
                    ButtonUse.SetActive (false);
                    if (LastGraz != null) {
                        LastGraz.GetComponent<WindowGraz> ().StopGR = 0;
                    }
                    LastGraz = null;
                    Tags = string.Empty;
                    YesWR = 0;
                }
            } else {
                // Same reset when the hit carries no collider.
                ObjectCircleAim.SetActive (false);
                ButtonUse.SetActive (false);
                if (LastGraz != null) {
                    LastGraz.GetComponent<WindowGraz> ().StopGR = 0;
                }
                LastGraz = null;
                Tags = string.Empty;
                YesWR = 0;
            }
        } else {
            // Same reset when the ray hits nothing within Distance.
            ObjectCircleAim.SetActive (false);
            ButtonUse.SetActive (false);
            if (LastGraz != null) {
                LastGraz.GetComponent<WindowGraz> ().StopGR = 0;
            }
            LastGraz = null;
            Tags = string.Empty;
            YesWR = 0;
        }
    }

}
