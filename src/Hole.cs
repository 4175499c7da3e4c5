/*
 * When the ball enters this trigger for the first time, it plays the hole sound and applause. It
 * then records the strokes and sets the StartPiece inHole flag that CanvasControl reacts to.
 */
using UnityEngine;

public class Hole : MonoBehaviour
{

	public AudioClip ballInHole;


	StartPiece sscript;
	
	void Start ()
	{
		sscript = GameObject.FindWithTag ("start").GetComponent<StartPiece> ();
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (!sscript.inHole) {
						if (col.gameObject.tag == "ball") {
								GetComponent<AudioSource> ().PlayOneShot (ballInHole);
								sscript.PlayAC ("clap");
								sscript.SetHits ();
								sscript.inHole = true;
								sscript.UnlockCursor ();
						}
				}
	}
}
