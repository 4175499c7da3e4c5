/*
 * Awake shows the lock overlay when the linked course is locked and hides it otherwise.
 */
using UnityEngine;


public class buttonLocked : MonoBehaviour {
	public GameObject course;
	public GameObject lockedObject;
	
	void Awake () {
		courseSettings cSett = course.GetComponent<courseSettings>();
		
		lockedObject.SetActive(cSett.levelLocked);
		
		
	}
}
