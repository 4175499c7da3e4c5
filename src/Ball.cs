/*
 * Runs a two-press shot on the Jump button. The first release starts a power value rising and
 * falling between 0 and 18, and the second release hits the ball along the camera's level forward
 * direction. Strokes, hole state and sounds go through the shared StartPiece. Falling below the
 * limit object or touching terrain returns the ball to its last shot position.
 */
using UnityEngine;
using UnityEngine.UI; 

public class Ball : MonoBehaviour {

	private Vector3 ballVelocity;
	private float hitPower;
	private int clicks;
	private bool powerDown;
	private Vector3 hitPosition;
	private float fallLimit;
	private int testcount;
	public Sprite[] pBarTex;
	private Image pBar;
	private StartPiece sscript;
	private Settings setscr;


	// Use this for initialization
	void Start () {

		sscript = GameObject.FindWithTag ("start").GetComponent<StartPiece> ();
		fallLimit = GameObject.FindWithTag ("limit").transform.position.y;
		if (GameObject.FindWithTag ("powerbar") != null) {
			pBar = GameObject.FindWithTag ("powerbar").GetComponent<Image> ();
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		bool gamePaused = false;

		if (GameObject.FindWithTag ("settings")) {
			setscr = GameObject.FindWithTag ("settings").GetComponent<Settings> ();
		}

		if (setscr != null) {
			gamePaused = setscr.gamePaused;
			if (gamePaused) {
				// Pausing cancels a charge in progress, so the player has to start again from the
				// first press.
				clicks = 0;
				if(pBar!=null){
					pBar.enabled=false;
				}
				
			}
		}
				
		// ballVelocity is stored at the end of the previous frame. testcount set while the ball
		// moves makes TestMaxHits run once after it stops.
		if (ballVelocity == Vector3.zero) {
			if (sscript.inHole == false && sscript.maxStroke == false && gamePaused==false) {
				if(testcount == 1){
					sscript.TestMaxHits();
					testcount = 0;
				}
				if (CnControls.CnInputManager.GetButtonUp ("Jump")) {
					clicks++;
					if (clicks == 2) {
						HitBall ();
					}
				}
				if (clicks == 1) {
					// At 4.5 per second, power takes about four seconds to go from 0 to 18 before
					// falling back. Rounded power picks the sprite, so pBarTex needs indices 0 to
					// 18.
					if (hitPower < 18 && powerDown == false) {
						hitPower += 4.5f * Time.deltaTime;
					} else {
						powerDown = true;
						if (hitPower > 0 && powerDown == true) {
							hitPower -= 4.5f * Time.deltaTime;
						} else {
							powerDown = false;
						}
					}

				}
			}
		} else {
			testcount=1;
		}

		if (clicks == 1) {
			if(pBar != null){
				pBar.enabled = true;
				pBar.sprite = pBarTex [(int)Mathf.Round (hitPower)];
			}

		}else{
			if(pBar != null){
				pBar.enabled = false;
			}
		}

		if (gameObject.transform.position.y < fallLimit) {
			transform.position = hitPosition;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			sscript.PlayAC("ah");
		}

		GetBallVelocity ();


	}

	private void GetBallVelocity(){
		ballVelocity = GetComponent<Rigidbody> ().velocity;
	}

	private void HitBall(){

		GameObject cam = GameObject.FindWithTag ("cam");
		Vector3 camForward = cam.transform.forward;

		// Zeroing y keeps the shot level whatever the camera pitch, and normalizing makes the
		// impulse's size equal hitPower.
		camForward.y = 0f;

		// Saved before the impulse, so resets put the ball 0.2 above where this shot began.
		hitPosition = transform.position;
		hitPosition.y += 0.2f;

		GetComponent<Rigidbody>().AddForce (camForward.normalized*hitPower,ForceMode.Impulse);
		sscript.PlayAC ("hit");
		sscript.hits += 1;
		sscript.SetHits ();

		clicks = 0;
		hitPower = 0f;

	}

	private void OnCollisionEnter( Collision col ) {
		if (col.gameObject.name == "Terrain" || col.gameObject.tag == "terrain") {
			transform.position = hitPosition;
			sscript.PlayAC("ah");
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}
}
