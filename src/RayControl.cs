/*
 * Moves the object being placed. Each physics step it snaps to the _PosWindow point of any
 * PosWindow object the RayCam ray hits. Otherwise it snaps to a 0.5-unit grid under ParentSpawn,
 * resting on the surface below. LateUpdate keeps ParentSpawn's world rotation at zero.
 */
using UnityEngine;

public class RayControl : MonoBehaviour {
    public GameObject ParentSpawn;
       public RaycastHit hit; //переменная хранящая в себе данные о том, во что попал луч
    public RaycastHit hit2; //переменная хранящая в себе данные о том, во что попал луч
    
    public Transform RayCam;
    public float Distance  = 3.5f;
    public bool StopRay1;
         void Start(){

        }
    void LateUpdate () {
   ParentSpawn.transform.rotation = Quaternion.Euler (0, 0, 0);
    }

    void FixedUpdate()
    {
       
         // This ray has no length limit. StopRay1 records whether it found a PosWindow, in which
         // case the downward cast is skipped.
         if (Physics.Raycast (RayCam.position, RayCam.forward, out hit2)) {
                                     //если луч во что-то попал, то выполняется тело условия
                                     if (hit2.collider) {
             if (hit2.collider.gameObject.GetComponent<PosWindow> ()) {
                 StopRay1 = true;
                      transform.position = hit2.collider.gameObject.GetComponent<PosWindow>()._PosWindow.transform.position;

             } else {
                 StopRay1 = false;
             }
                  
                                     } else {
                       StopRay1 = false;
                                     }
        } else {
                StopRay1 = false;
        }
       
            if (StopRay1 == false) {
                // Casts straight down from ParentSpawn, also with no length limit.
                if (Physics.Raycast (ParentSpawn.transform.position, -Vector3.up, out hit)) {
                    
                    if (hit.collider) {
                        if (hit.collider.gameObject.GetComponent<PosWindow> ()) {
                            transform.position = hit.collider.gameObject.GetComponent<PosWindow> ()._PosWindow.transform.position;
                        } else {

                            // System.Math.Round rounds halves to even. An x of 1.3 gives 2.6, then
                            // 3, then 1.5, while 1.25 gives 2.5, then 2, then 1.0.
                            float PosZOBj = (float)System.Math.Round (ParentSpawn.transform.position.z / 0.5);
                            float PosXOBj = (float)System.Math.Round (ParentSpawn.transform.position.x / 0.5);
                            transform.position = new Vector3 (PosXOBj * 0.5f, hit.point.y - 0.015f, PosZOBj * 0.5f);
                        }

                    }


                }
            }
    }
}
