using UnityEngine;

public class CamControl : MonoBehaviour
{

	public float sensitivity;
	float deltaMouseX;
	GameObject ballObject;
	StartPiece sscript;
	Settings setscr;

	// Use this for initialization
	void Start ()
	{
		ballObject = GameObject.FindWithTag ("ball");
		transform.rotation = GameObject.Find ("BallPoint").transform.rotation;
		sscript = GameObject.FindWithTag ("start").GetComponent<StartPiece> ();
	}
	
	// Update is called once per frame
	void Update ()
	{



		// check to see if the game is paused
		if (GameObject.FindWithTag ("settings")) {
			setscr = GameObject.FindWithTag ("settings").GetComponent<Settings> ();
		}
		
		// if script exists and the game is paused, don't do anything
		if (setscr != null && setscr.gamePaused == true) {
			return;
		}

		// While the ball is in the hole the camera stops following it and ignores touch. Otherwise
		// it sits on the ball, so any turn pivots around the ball.
		if (!sscript.inHole) {
			transform.position = ballObject.transform.position;

			// The axis value times sensitivity is applied as degrees each frame.
			deltaMouseX = CnControls.CnInputManager.GetAxis ("Horizontal") * sensitivity;

			transform.Rotate(0, deltaMouseX, 0);
		
		}
	}
}
