/*
 * Handles the main menu buttons. If a persistent Settings object exists, it is reset when the menu
 * loads, and the start button advances through it. Options loads its scene, and quit exits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
	
	Settings setscr;
	
	// Use this for initialization
	void Start () {
		if (GameObject.FindWithTag ("settings")) {
			setscr = GameObject.FindWithTag ("settings").GetComponent<Settings> ();
			setscr.ResetSettings();
		}
	}
	
	public void OnStartBtn(){
		setscr.LoadNextLevel();
	}
	
	public void OnOptionsBtn(){
		SceneManager.LoadScene("Options");
	}
	
	public void OnQuitBtn(){
		Application.Quit();
	}
}
