/*
 * Shows this object's renderer only while the tagged ball's velocity is exactly zero and the start
 * piece's inHole flag is false. Otherwise the renderer is hidden, and this is checked every frame.
 */
using UnityEngine;
using UnityEngine.UI; 

public class Arrow : MonoBehaviour {

	private GameObject ballObject;
	private StartPiece sscript;

	// Use this for initialization
	void Start () {

		ballObject = GameObject.FindWithTag ("ball");
		sscript = GameObject.FindWithTag ("start").GetComponent<StartPiece> ();

	
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3 ballVelocity = ballObject.GetComponent<Rigidbody> ().velocity;

		if (ballVelocity == Vector3.zero && sscript.inHole == false) {
			GetComponent<Renderer>().enabled = true;
		} else {
			GetComponent<Renderer>().enabled = false;
		}



	}
}
