/*
 * Passes a chosen course number to the persistent Settings object, found by its tag, to load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CourseSelect : MonoBehaviour {

	Settings setscr;

	public void SelectCourse(int nCourse){
			setscr = GameObject.FindWithTag ("settings").GetComponent<Settings> ();
		if (setscr != null){
			setscr.LoadCourse(nCourse);
		}
		
	}
}
