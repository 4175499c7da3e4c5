/*
 * Gives any rigidbody entering this trigger an upward impulse of jumpPower.
 */
using UnityEngine;

public class Jumper : MonoBehaviour {

	public float jumpPower;

	void OnTriggerEnter(Collider col){
	
		col.GetComponent<Rigidbody> ().AddForce (Vector3.up * jumpPower, ForceMode.Impulse);

	}		

}
