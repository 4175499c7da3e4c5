using UnityEngine;

public class Jumper : MonoBehaviour {

	public float jumpPower;

	void OnTriggerEnter(Collider col){
	
		Vector3 jump = new Vector3(0f, 1f, 0f);
		// Every collider entering needs a Rigidbody. The impulse is divided by mass, so heavier
		// bodies rise less.
		col.GetComponent<Rigidbody> ().AddForce (jump * jumpPower, ForceMode.Impulse);

	}		

}
