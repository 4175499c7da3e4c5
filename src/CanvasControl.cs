/*
 * Runs the HUD and the end-of-hole score card. Each frame it copies the StartPiece stroke count
 * and the Settings par and hole number into text fields. Once the ball is holed or the stroke
 * limit is reached, it opens the score card. Settings is optional: without a "settings" object it
 * shows hole 18 with par 1 and treats the hole as the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using beffio.OneMinuteGUI;

public class CanvasControl : MonoBehaviour
{
	public GameObject scoreCard;
	public GameObject finalCard;
	public Text[] par;
	public Text[] hits;

	public Text totalScore;
	public Text finalScoreTotal;
	public Text phHits;
	public Text phPar;
	public Text htHole;
	public Text htTotal;

	public GameObject quitBtn;
	public GameObject nextBtn;
	public GameObject pauseBtn;

	int playHole;
	int parForHole;
	StartPiece sscript;
	Settings setscr;
	
	// Use this for initialization
	void Start ()
	{
		scoreCard.SetActive(false);
		finalCard.SetActive(false);
		pauseBtn = GameObject.FindWithTag("pauseBtn");
		sscript = GameObject.FindWithTag ("start").GetComponent<StartPiece> ();
		if (GameObject.FindWithTag ("settings")) {
			setscr = GameObject.FindWithTag ("settings").GetComponent<Settings> ();
			playHole = setscr.cHole;
			parForHole = setscr.holePar [playHole];
		} else {
			// Fallback when no settings object exists; ShowScoreCard also treats this case as the
			// final hole.
			playHole = 18;
			parForHole = 1;
		}

	}
	
	// Update is called once per frame
	void Update ()
	{

		phHits.text = sscript.hits.ToString ();
		phPar.text = parForHole.ToString ();
		htHole.text = playHole.ToString();
		if (GameObject.FindWithTag ("settings")) {
			htTotal.text = GetTotalHits ();
		}

		if(sscript.inHole || sscript.maxStroke){
			ShowScoreCard();
		}
	
	}

	//Scorecard stuff
	void ShowScoreCard(){
		// Clearing both flags first means Update opens the card only once per event instead of
		// every frame.
		sscript.inHole = false;
		sscript.maxStroke = false;
		bool isLast = false;
		if (GameObject.FindWithTag ("settings")) {
			isLast = setscr.LastLevel ();
			setscr.unlockHoleAchivements();
		} else {
			isLast = true;
		}
		scoreCard.SetActive(true);
		pauseBtn.SetActive(false);
		if (GameObject.FindWithTag ("menumanager")) {
			InGameMenuManager menuManager = GameObject.FindWithTag ("menumanager").GetComponent<InGameMenuManager> ();
			menuManager.hideBallControls ();
		}
		// On the last hole the quit and next buttons are hidden and the final card is shown as
		// well.
		if (isLast) {
			quitBtn.SetActive(false);
			nextBtn.SetActive (false);
			ShowFinalCard();
		}
		if (GameObject.FindWithTag ("settings")) {
			SetParInfo();
			SetHoleInfo();
			totalScore.text = GetTotalHits ();
		}

	}
	 
	void SetParInfo(){
			// Holes are indexed 1 to 9, so par, hits and the Settings arrays need at least ten
			// entries; index 0 is skipped.
			for (int i=1 ; i <= 9; i++){
				par[i].text = setscr.holePar[i].ToString();
			}
			
	}

	void SetHoleInfo(){
		for (int i=1 ; i <= 9; i++){
			hits[i].text = setscr.holeHits[i].ToString();
		}
	}

	string GetTotalHits(){
		int totalHits = 0;
		for (int i = 1; i <= 9; i++) {
			totalHits += setscr.holeHits[i];
		}

		return totalHits.ToString();
	}

	//Final score board stuff
	void ShowFinalCard(){
		finalCard.SetActive(true);
		if (GameObject.FindWithTag ("settings")) {
			int parVariance = 0;
			long grossScore = 0;
			for (int i = 1; i <= 9; i++) {
				// Hits minus par summed over nine holes; for example, hits 4 and 3 on two par-3
				// holes add +1.
				parVariance += setscr.holeHits [i] - setscr.holePar [i];
				grossScore += setscr.holeHits [i];
			}
			if (GameObject.FindWithTag ("settings")) {
				// Reports the course, the score against par and the raw stroke total through
				// Settings.
				setscr.updateGameServices (setscr.cCourse, parVariance, grossScore);
			}
			finalScoreTotal.text = parVariance.ToString ();
		}

	}

	//button controls
	public void OnQuitBtn(){
		// Removes the persistent settings object and stores course -1 and hole 0 before returning
		// to the menu.
		Destroy (GameObject.FindWithTag("settings"));
		PlayerPrefs.SetInt("course", -1);
		PlayerPrefs.SetInt("hole", 0);
		PlayerPrefs.Save ();

		SceneManager.LoadScene("MainMenu");
	}

	public void OnNextBtn(){

		setscr.LoadNextLevel ();
	}

	public void OnFinishBtn(){

		Destroy (GameObject.FindWithTag("settings"));
		PlayerPrefs.SetInt("course", -1);
		PlayerPrefs.SetInt("hole", 0);
		PlayerPrefs.Save ();

		SceneManager.LoadScene("MainMenu");
	}
	
}
