/*
 * While ControlBuilds.EnableRay is on, a forward ray highlights the aimed object tagged OB,
 * PolGraz or WindowGraz. It gives the first material of each renderer in that object's
 * OnTriggerShader.MatsRend a red outline shader, and puts Mobile/Diffuse back on the previous
 * object when the aim moves or ends. LastObject is the single highlighted object, and the rotate
 * and destroy buttons act on it. OnCloseButDestroy turns EnableRay off, so the next physics step
 * clears the highlight.
 */
using UnityEngine;

public class RayDestroy : MonoBehaviour {

    public RaycastHit hit; //переменная хранящая в себе данные о том, во что попал луч
    /// <summary>
    /// The outlined object, or null when none is outlined.
    /// </summary>
    public GameObject LastObject;
    public float Distance;

      public ControlBuilds _ControlBuilds;
          public GameObject ObjectIterfaceButDestroy;
   
       public SaveLoad _SaveLoad;
    // Use this for initialization
    void Start () {

    }
	
	void FixedUpdate () {
          // With EnableRay off, the highlight is cleared in the final branch of this method.
          if (_ControlBuilds.EnableRay) {
              if (Physics.Raycast (transform.position, transform.forward, out hit, Distance)) {
                  //если луч во что-то попал, то выполняется тело условия
                  if (hit.collider) {
                      // Only these three tags can be highlighted; any other hit clears the current
                      // highlight.
                      if (hit.collider.gameObject.tag == "OB" || hit.collider.gameObject.tag == "PolGraz" || hit.collider.gameObject.tag == "WindowGraz") {
                          if (LastObject == null) {
                              LastObject = hit.collider.gameObject;

                              OnTriggerShader TG = LastObject.GetComponent<OnTriggerShader> ();

                              for (int i = 0; i < TG.MatsRend.Length; i++) {
                                  TG.MatsRend [i].materials [0].shader = Shader.Find ("Outlined/Silhouetted Diffuse1");
                                  TG.MatsRend [i].materials [0].SetColor ("_OutlineColor", Color.red);
                              }



                          } else {
                              // Compares instance IDs, so the highlight changes only when the aim
                              // moves to a different object. The old object is restored before the
                              // new one is outlined.
                              if (LastObject.GetInstanceID () != hit.collider.gameObject.GetInstanceID ()) {
                                  OnTriggerShader TG = LastObject.GetComponent<OnTriggerShader> ();

                                  for (int i = 0; i < TG.MatsRend.Length; i++) {
                                      TG.MatsRend [i].materials [0].shader = Shader.Find ("Mobile/Diffuse");
                                  }


                                  LastObject = hit.collider.gameObject;
                                  OnTriggerShader TG2 = LastObject.GetComponent<OnTriggerShader> ();

                                  for (int i = 0; i < TG2.MatsRend.Length; i++) {
                                      TG2.MatsRend [i].materials [0].shader = Shader.Find ("Outlined/Silhouetted Diffuse1");
                                      TG2.MatsRend [i].materials [0].SetColor ("_OutlineColor", Color.red);
                                  }

                              }
                          }
                      } else {
                          // This and the two restore paths below remove the last outline when the
                          // ray hits another tag, a hit without a collider, or nothing within
                          // Distance.
                          if (LastObject != null) {
                              OnTriggerShader TG = LastObject.GetComponent<OnTriggerShader> ();

                              for (int i = 0; i < TG.MatsRend.Length; i++) {
                                  TG.MatsRend [i].materials [0].shader = Shader.Find ("Mobile/Diffuse");
                              }


                              LastObject = null;
                          }
                      }
                  } else {
                      if (LastObject != null) {
                          OnTriggerShader TG = LastObject.GetComponent<OnTriggerShader> ();

                          for (int i = 0; i < TG.MatsRend.Length; i++) {
                              TG.MatsRend [i].materials [0].shader = Shader.Find ("Mobile/Diffuse");
                          }


                          LastObject = null;
                      }
                  }
              } else {
                  if (LastObject != null) {
                      OnTriggerShader TG = LastObject.GetComponent<OnTriggerShader> ();

                      for (int i = 0; i < TG.MatsRend.Length; i++) {
                          TG.MatsRend [i].materials [0].shader = Shader.Find ("Mobile/Diffuse");
                      }

                      LastObject = null;
                  }
              }
          } else {
              if (LastObject != null) {
                  OnTriggerShader TG = LastObject.GetComponent<OnTriggerShader> ();

                  for (int i = 0; i < TG.MatsRend.Length; i++) {
                      TG.MatsRend [i].materials [0].shader = Shader.Find ("Mobile/Diffuse");
                  }

                  LastObject = null;
              }
          }
    }

    /// <summary>
    /// Turns the highlighted object 90 degrees by adding to its Euler Y, so four presses bring it
    /// back to where it started.
    /// </summary>
    public void OnRotateOB(int nm){
        if (LastObject != null) {
            LastObject.transform.rotation = Quaternion.Euler (LastObject.transform.eulerAngles.x,LastObject.transform.eulerAngles.y + 90f, LastObject.transform.eulerAngles.z);
        }
    }
     /// <summary>
     /// The save slot is marked deleted before Destroy, while NumberCode.NumSav can still be read,
     /// so SaveLoad will not respawn the object on the next load.
     /// </summary>
     public void OnDestroyOB(){
        if (LastObject != null) {
            _SaveLoad.OnDeleteSave(LastObject);
            Destroy (LastObject);
        }
    }

    /// <summary>
    /// Closing turns EnableRay off, and the next FixedUpdate then restores the highlighted object's
    /// shader.
    /// </summary>
    public void OnCloseButDestroy(){
         ObjectIterfaceButDestroy.SetActive (false);
         _ControlBuilds.EnableRay = false;
    }

}
