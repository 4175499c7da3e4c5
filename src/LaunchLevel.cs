using UnityEngine;

public class LaunchLevel : MonoBehaviour {
	/// <summary>
	/// Data only. This class gives Level and locked no behavior of its own.
	/// </summary>
	public int Level = 0;
	public bool locked = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
