/*
 * Each physics step, pushes the rigidbody of every collider staying in this trigger along the wind
 * indicator's forward direction, scaled by windPower.
 */
using UnityEngine;

public class Wind : MonoBehaviour {

 // Requirements:  Uses Rigidbody physics.
    
         public GameObject windIndicator;

         public float windPower = 0;
 
         void OnTriggerStay(Collider col) {
             Vector3 dir =windIndicator.transform.forward;
             col.GetComponent<Rigidbody>().AddForce(dir * windPower);             
        }
     
}
