using UnityEngine;
using beffio.OneMinuteGUI;

public class StartPiece : MonoBehaviour {


	public GameObject createPoint;
	public GameObject ball;
    public GameObject camControl;	
	public int cHole;
    public bool inHole;
    public bool maxStroke;
    public int parMargin = 2;//How many strokes over par before the tryagain screen pops up by default

	public int hits;

    public AudioClip aah;
    public AudioClip clap;
    public AudioClip ballHit;
    
    private Settings setscr;
    
	// Use this for initialization
	void Awake () {
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		Instantiate(ball, createPoint.transform.position, Quaternion.identity);//create the ball at the start position
        Instantiate(camControl, createPoint.transform.position, Quaternion.identity);
	}
	
	void Start () {
        if (GameObject.FindWithTag ("settings")) {
            setscr = GameObject.FindWithTag("settings").GetComponent<Settings>();
            cHole = setscr.cHole;
        } else {
            cHole = 18; //18 is completion screen so we won't accidenentally write hits since the update only takes place on course levels
        }

	}
	

    public void SetHits () {
        
        // Without settings nothing is recorded; the index is read from settings at call time, not
        // from cHole.
        if (setscr != null) {
            int level = setscr.cHole;
            setscr.holeHits[level] = hits;
        }
    }

    public void TestMaxHits()
    {

        // Once the ball is in the hole, no stroke limit applies.
        if (inHole) { return; }
 

        if (GameObject.FindWithTag ("settings")) {
            setscr = GameObject.FindWithTag("settings").GetComponent<Settings>();
        }

        if (setscr) {
            int level = setscr.cHole;
            int l_hits = setscr.holeHits[level];
            int par = setscr.holePar[level];

            // Exact match, so the popup fires once as the count reaches the limit; par 4 with
            // parMargin 2 triggers on the sixth stroke. The count comes from holeHits, so SetHits
            // must run first.
            if (l_hits == par + parMargin) {                  
                           
                InGameMenuManager menuManager = GameObject.FindWithTag("menumanager").GetComponent<InGameMenuManager>();
                if (menuManager != null) {
                    setscr.PauseGame(); //Is public function
                    menuManager.showStrokeLimit();
                    PlayAC("ah");
                }
            }
        } else if (hits == 1 + parMargin) { //If we are entering the level manually and not from settings and just testing a prefab in the editor
            InGameMenuManager menuManager = GameObject.FindWithTag("menumanager").GetComponent<InGameMenuManager>();
            if (menuManager != null) {
                maxStroke = true;                
                menuManager.showStrokeLimit();
                PlayAC("ah");
            }
        }
    }
    
    
    /// <summary>
    /// Unknown names play nothing; an AudioSource must sit on this object.
    /// </summary>
    public void PlayAC(string ac) {
        switch (ac) {      
            case "ah":
                GetComponent<AudioSource>().PlayOneShot(aah);
                break;
            case "clap":
                GetComponent<AudioSource>().PlayOneShot(clap);
                break;
            case "hit":
                GetComponent<AudioSource>().PlayOneShot(ballHit);
                break;
            default:
                break;
        }
    }

    public void UnlockCursor()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
