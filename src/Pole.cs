using UnityEngine;

public class Pole : MonoBehaviour {

	public Texture[] poleNumber;
	StartPiece sscript;
	
	// Use this for initialization
	void Start () {
		sscript = GameObject.FindWithTag ("start").GetComponent<StartPiece> ();
	}
	
	// Update is called once per frame
	void Update () {
		int cHole = sscript.cHole;
		// Holes outside 1 to 18 show texture 18, so poleNumber needs at least 19 entries. Index 0
		// is never used.
		if (cHole < 1 || cHole > 18) {
			GetComponent<Renderer> ().materials [1].mainTexture = poleNumber [18];	
		} else {
			GetComponent<Renderer> ().materials [1].mainTexture = poleNumber [cHole];
		}
	}
}
