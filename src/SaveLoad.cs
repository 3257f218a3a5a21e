/*
 * Keeps placed objects in PlayerPrefs as numbered slots. ThisNumSav counts the slots ever written,
 * and each slot i stores YesSave i, a position, an Euler rotation and NumCodeDetal i. OnSaveObject
 * appends a slot and tags the object with its number, OnDeleteSave marks that slot 0, and Awake
 * respawns every slot still marked 1 from the ObjectsSpawn prefab with the same NumberCodeDetal.
 * Slots are never reused: after three saves (slots 0 to 2) and deleting slot 1, the next save goes
 * to slot 3 and a load spawns slots 0 and 2.
 */
using UnityEngine;

public class SaveLoad : MonoBehaviour
{
       public int ThisNumSav;
    public GameObject[] ObjectsSpawn;

    public ControlBuilds _ControlBuilds;

   void Awake(){
       ThisNumSav = PlayerPrefs.GetInt("ThisNumSav");
       print(ThisNumSav);
                         // Deleted slots keep their data and are skipped, and a slot whose code
                         // matches no prefab spawns nothing.
                         for (int i = 0; i < ThisNumSav; i++) {
                            if (PlayerPrefs.GetInt ("YesSave" + i) == 1) {
                                for (int oji = 0; oji < ObjectsSpawn.Length; oji++) {
                                    if (ObjectsSpawn [oji].GetComponent<NumberCode> ().NumberCodeDetal == PlayerPrefs.GetInt ("NumCodeDetal" + i)) {
                            print("yes");
                            OnSpawnObject (ObjectsSpawn [oji],i);
                                        // Setting oji to the length ends the search at the first
                                        // matching prefab.
                                        oji = ObjectsSpawn.Length;
                                    }
                                }
                            }
                        }
    }

    /// <summary>
    /// YesWindows is 1 when the prefab name is in NamesWindows and 2 when it is in NamesDoors. The
    /// door check runs second, so a name found in both lists counts as a door.
    /// </summary>
    public void OnSpawnObject(GameObject _Object, int numThisSav){
        int YesWindows = 0;
        for (int Q = 0; Q < _ControlBuilds.NamesWindows.Length; Q++) {
            if (_Object.name == _ControlBuilds.NamesWindows[Q]) {
                YesWindows = 1;
                                Q = _ControlBuilds.NamesWindows.Length;
            }
        }
        for (int Q = 0; Q < _ControlBuilds.NamesDoors.Length; Q++) {
            if (_Object.name == _ControlBuilds.NamesDoors[Q]) {
                YesWindows = 2;
                                Q = _ControlBuilds.NamesDoors.Length;
            }
        }
       GameObject Object = Instantiate (_Object, new Vector3 (PlayerPrefs.GetFloat ("PosX" + numThisSav), PlayerPrefs.GetFloat ("PosY" + numThisSav), PlayerPrefs.GetFloat ("PosZ" + numThisSav)), Quaternion.Euler(PlayerPrefs.GetFloat ("RotX" + numThisSav), PlayerPrefs.GetFloat ("RotY" + numThisSav), PlayerPrefs.GetFloat ("RotZ" + numThisSav)));
       // RayControl is removed so the placement rays no longer move this copy; the position and
       // rotation are then set again from the slot.
       Destroy (Object.GetComponent<RayControl> ());
       Object.transform.position = new Vector3 (PlayerPrefs.GetFloat ("PosX" + numThisSav), PlayerPrefs.GetFloat ("PosY" + numThisSav), PlayerPrefs.GetFloat ("PosZ" + numThisSav));
       Object.transform.rotation =Quaternion.Euler(PlayerPrefs.GetFloat ("RotX" + numThisSav), PlayerPrefs.GetFloat ("RotY" + numThisSav), PlayerPrefs.GetFloat ("RotZ" + numThisSav));
       Object.GetComponent<OnTriggerShader> ().enabled = false;
        // NumSav ties the object to its slot, so OnDeleteSave later clears the right one.
        Object.GetComponent<NumberCode> ().NumSav = numThisSav;
        OnTriggerShader TG = Object.GetComponent<OnTriggerShader> ();
        for (int i = 0; i < TG.MatsRend.Length; i++) {
            TG.MatsRend [i].materials [0].shader = Shader.Find ("Mobile/Diffuse");
        }

        Object.GetComponent<OnTriggerShader> ().enabled = false;


        // For window objects, every child with WindowGraz has it enabled and every child goes to
        // layer 0. A PolGraz object enables its own WindowGraz instead.
        if (Object.gameObject.tag != "PolGraz") {
            if (YesWindows == 1) {
                int children = Object.transform.childCount;
                for (var i = 0; i < children; ++i) {

                    if (Object.transform.GetChild (i).GetComponent<WindowGraz> ()) {
                        Object.transform.GetChild (i).GetComponent<WindowGraz> ().enabled = true;
                    }


                    Object.transform.GetChild (i).gameObject.layer = 0;
                }
            }
        } else {
            Object.GetComponent<WindowGraz> ().enabled = true;
            Object.gameObject.layer = 0;
        }

        if (YesWindows == 2) {
            Object.transform.GetChild (0).gameObject.layer = 0;
        }

        // The whole object goes to layer 0 and its colliders stop being triggers; a MeshCollider
        // is also made non-convex.
        Object.layer = 0;

        if (Object.GetComponent<BoxCollider> ()) {
            Object.GetComponent<BoxCollider> ().isTrigger = false;
        }
        if (Object.GetComponent<CapsuleCollider> ()) {
            Object.GetComponent<CapsuleCollider> ().isTrigger = false;
        }
        if (Object.GetComponent<MeshCollider> ()) {
            Object.GetComponent<MeshCollider> ().isTrigger = false;
            Object.GetComponent<MeshCollider> ().convex = false;
        }

        if (Object.GetComponent<OnTriggerShader> ().IsChildCollider) {
            for (int i = 0; i < Object.GetComponent<OnTriggerShader> ().BoxColliderObjects.Length; i++) {
                Object.GetComponent<OnTriggerShader> ().BoxColliderObjects [i].GetComponent<BoxCollider> ().isTrigger = false;
            }
        }
        

        print("yes");
        Object.SetActive(true);
    }

   /// <summary>
   /// Only the live flag is cleared; the slot's data and the counter stay as they are.
   /// </summary>
   public void OnDeleteSave(GameObject _object){
         PlayerPrefs.SetInt("YesSave" + _object.GetComponent<NumberCode>().NumSav, 0);
    }
    void Update()
    {
        
    }
 
    /// <summary>
    /// Reads the counter from PlayerPrefs instead of the field, writes the slot, then stores the
    /// counter plus one. Rotations are saved as eulerAngles, so they come back as values from 0 to
    /// 360.
    /// </summary>
    public void OnSaveObject(GameObject _object){
        ThisNumSav = PlayerPrefs.GetInt("ThisNumSav");
         PlayerPrefs.SetInt("YesSave" + ThisNumSav, 1);
                PlayerPrefs.SetFloat("PosX" + ThisNumSav, _object.transform.position.x);
                PlayerPrefs.SetFloat("PosY" + ThisNumSav, _object.transform.position.y);
                PlayerPrefs.SetFloat("PosZ" + ThisNumSav, _object.transform.position.z);
                print(_object.transform.position);
                  PlayerPrefs.SetFloat("RotX" + ThisNumSav, _object.transform.eulerAngles.x);
                PlayerPrefs.SetFloat("RotY" + ThisNumSav, _object.transform.eulerAngles.y);
                PlayerPrefs.SetFloat("RotZ" + ThisNumSav, _object.transform.eulerAngles.z);
         PlayerPrefs.SetInt("NumCodeDetal" + ThisNumSav, _object.GetComponent<NumberCode>().NumberCodeDetal);
         _object.GetComponent<NumberCode>().NumSav = ThisNumSav;
        ThisNumSav += 1;
         PlayerPrefs.SetInt("ThisNumSav", ThisNumSav);
    }
}
