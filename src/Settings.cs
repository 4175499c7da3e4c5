/*
 * Keeps the state of a golf run on one persistent object: the chosen course, the current hole
 * index, strokes per hole, audio levels and purchase status. Most of it is mirrored to PlayerPrefs
 * so a game can be resumed. LoadCourse copies a course's par and scene names in, clears the score
 * and hands off to LoadNextLevel, which advances the hole index, may show an ad and loads that
 * hole's scene; ResumeGame reloads the stored hole instead. Index 0 of the per-hole arrays is not
 * played, so holes start at 1. Game service and billing callbacks feed achievements, leaderboards
 * and the full-version check back to the in-game menu.
 */
using beffio.OneMinuteGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using SA.Common.Pattern;


public class Settings : MonoBehaviour {

	/// <summary>
	/// Product id used both for the store ownership check in TestGamePurchased and for the purchase
	/// request in purchaseFullVersion.
	/// </summary>
	public const string 				NON_CONSUMABLE_PRODUCT_ID = "com.zaldevex.mingolfblast.fullversion";


    /// <summary>
    /// Achievement and leaderboard ids are passed unchanged to the game service; updateGameServices
    /// maps course index i to the COURSE entry numbered i+1.
    /// </summary>
    public const string ACH_HOLE_IN_ONE = "achivement_hole_in_one";
    public const string ACH_BIRDIE = "achivement_birdie";
    public const string ACH_EAGLE = "achivement_eagle";
    public const string ACH_ALBETROSS = "achivement_albetross";

    public const string ACH_FIRST = "achievment_first_course";
    public const string ACH_COURSE01 = "achievment_course_1_under_par";
    public const string ACH_COURSE02 = "achievment_course_2_under_par";
    public const string ACH_COURSE03 = "achievment_course_3_under_par";
    public const string ACH_COURSE04 = "achievment_course_4_under_par";
    public const string ACH_COURSE05 = "achievment_course_5_under_par";
    public const string ACH_COURSE06 = "achievment_course_6_under_par";
    public const string ACH_COURSE07 = "achievment_course_7_under_par";
    public const string ACH_COURSE08 = "achievment_course_8_under_par";
    public const string ACH_COURSE09 = "achievment_course_9_under_par";
    public const string ACH_COURSE10 = "achievment_course_10_under_par";

    public const string LB_COURSE01 = "leaderboard_course_01";
    public const string LB_COURSE02 = "leaderboard_course_02";
    public const string LB_COURSE03 = "leaderboard_course_03";
    public const string LB_COURSE04 = "leaderboard_course_04";
    public const string LB_COURSE05 = "leaderboard_course_05";
    public const string LB_COURSE06 = "leaderboard_course_06";
    public const string LB_COURSE07 = "leaderboard_course_07";
    public const string LB_COURSE08 = "leaderboard_course_08";
    public const string LB_COURSE09 = "leaderboard_course_09";
    public const string LB_COURSE10 = "leaderboard_course_10";


    /// <summary>
    /// Index into holeLevel, holePar, holeHits and holeShowAd; 0 means no hole is in play, and the
    /// first playable hole is 1.
    /// </summary>
    public int cHole;
    /// <summary>
    /// Index into courses; CancelResumeGame stores -1 here to mark that there is no game to resume.
    /// </summary>
    public int cCourse;
    public int maxOverPar = 10000;

    /// <summary>
    /// Filled from the chosen course by LoadCourse and LoadSettings. SaveSettings and LoadSettings
    /// touch holeHits up to index 9, so it needs at least ten entries.
    /// </summary>
    public string[] holeLevel;
    public int[] holePar;
    public int[] holeHits;
    /// <summary>
    /// Checked for the hole about to be loaded; cleared for every hole once the full version is
    /// owned.
    /// </summary>
    public bool[] holeShowAd;

    public int gameTotal;

    public GameObject[] courses;

    public bool gamePaused;
    public bool gamePurchased;

    /// <summary>
    /// Count of hole loads that called for an ad, kept in the "adcount" pref.
    /// </summary>
    public int numads;

    float m_sfxVolume;
    float m_musicVolume;
    float m_masterVolume;

    /// <summary>
    /// Found by tag in Awake; it stays null when no menu manager is in the scene, so every use
    /// checks it first.
    /// </summary>
    private InGameMenuManager m_menuManager = null;

	// Use this for initialization
	void Awake () {
        // Both flags start false so that LoadSettings and the purchase check are the only things
        // that can set them.
        gamePaused = false;
        gamePurchased = false;
        LoadSettings();

        if (GameObject.FindWithTag("menumanager")) {
            m_menuManager = GameObject.FindWithTag("menumanager").GetComponent<InGameMenuManager>();
        }

         // Listen game service events //
        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

        //Auth to gameservice
        UM_GameServiceManager.Instance.Connect();

        // If the service already reports a connection after Connect, the handler is called
        // directly so the menu is still told about it.
        if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            OnPlayerConnected();
        }


        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.OnRestoreFinished += OnPurchaseRestoreFinishedAction;     

        // With billing already connected the purchase check runs now; otherwise
        // OnBillingConnectFinishedAction runs it when the connection attempt ends.
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            TestGamePurchased();
        }
        else
        {
            UM_InAppPurchaseManager.Client.Connect();
        }

        

		// Keeps this object, and with it the hole arrays and running score, alive across the scene
		// loads done by LoadNextLevel and ResumeGame.
		DontDestroyOnLoad(gameObject); //keep this object when changing scenes
	}

	void Start () {

	}

	/// <summary>
	/// Removes the game service handlers that Awake added.
	/// </summary>
	void OnDestroy () {
        UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
	}


    /// <summary>
    /// An out-of-range index falls back to course 0 with a log message; for example, course 5 with
    /// three courses loads course 0. The copies need holePar and holeLevel to be at least as long
    /// as the course's arrays. ResetSettings sets cHole to 0, so the following LoadNextLevel moves
    /// to hole 1 and loads its scene.
    /// </summary>
    public void LoadCourse(int course) {
        cCourse = course;
        if (course >= courses.Length || course < 0) {
            Debug.Log("The Course is not available. We found " + courses.Length + " courses to choose from and course " + cCourse + " was requested.");
            cCourse = 0;
        }

        PlayerPrefs.SetInt("course", cCourse);
        PlayerPrefs.Save();

        courseSettings st = courses[cCourse].GetComponent<courseSettings>();
        for (int i = 0; i < st.coursePar.Length; i++) {
            holePar[i] = st.coursePar[i];
        }
        for (int i = 0; i < st.courseLevels.Length; i++) {
            holeLevel[i] = st.courseLevels[i];
        }
        ResetSettings();
        LoadNextLevel();
    }

    /// <summary>
    /// When the current hole is not the last one, this increments cHole and saves before the scene
    /// change, then loads that hole's scene. When it is the last hole, no scene loads and cHole
    /// returns to 0 and is saved.
    /// </summary>
    public void LoadNextLevel() {
        bool lastHole = LastLevel();
        if (!lastHole)
        {
            cHole++;
            SaveSettings();

            // The flag is read after the increment, so it belongs to the hole about to be played.
            // That load is counted in adcount even when no ad is ready to show.
            if (holeShowAd [cHole]) {
                    numads++;
                    PlayerPrefs.SetInt("adcount",numads);
                    PlayerPrefs.Save();
                    if (Advertisement.IsReady())
                     {
                           Advertisement.Show();
                     }
            }

            SceneManager.LoadScene(holeLevel[cHole]);
        }
        else
        {			
            cHole = 0; //When game is finished it reset to the first level
            SaveSettings();	
        }
    }

    /// <summary>
    /// Clears strokes from index 1 upward and leaves index 0 as it is. It then zeroes the total and
    /// writes everything through SaveSettings.
    /// </summary>
    public void ResetSettings()
    {
        cHole = 0;// 0 is used for unlocking and unpausing mouse properly
        for (int count = 1; count < holeHits.Length; count++) {
            holeHits [count] = 0;
        }

        gameTotal = 0;

        SaveSettings();
    }

	/// <summary>
	/// True once cHole reaches the last index of holeLevel. With ten entries, holes 1 to 9 are
	/// played, and LoadNextLevel called on hole 9 ends the game. It uses the length of the
	/// holeLevel field, not the course's own level count.
	/// </summary>
	public bool LastLevel () {
		//return last menu true and loop back to levels
		bool lastLevel = false;
		if (cHole < holeLevel.Length-1) {
			lastLevel = false;
		} else {
			lastLevel = true;
		}
		
		return lastLevel;
	}

    /// <summary>
    /// Volumes default to 10 when they were never stored. Without both the course and hole keys,
    /// cCourse stays -1 and cHole stays 1. A stored course outside courses, such as the -1 written
    /// by CancelResumeGame, sets cHole and gameTotal to 0 and returns before any hole data is read,
    /// leaving cCourse at the stored value.
    /// </summary>
    public void LoadSettings()  {
        //Adjust the volumns as a start
        m_masterVolume = PlayerPrefs.HasKey("masterVolume") ? PlayerPrefs.GetFloat("masterVolume") : 10f;
        m_musicVolume = PlayerPrefs.HasKey("musicVolume") ? PlayerPrefs.GetFloat("musicVolume") : 10f;
        m_sfxVolume = PlayerPrefs.HasKey("sfxVolume") ? PlayerPrefs.GetFloat("sfxVolume") : 10f;

        numads = 0;
        if (PlayerPrefs.HasKey("adcount")) {
                numads = PlayerPrefs.GetInt("adcount");
        }

        cCourse = -1;
        cHole = 1;

        if (PlayerPrefs.HasKey("course") && PlayerPrefs.HasKey("hole")) {
            //LOAD COURSE AND HOLE LEVEL
            cCourse = PlayerPrefs.GetInt("course");
            if (cCourse >= courses.Length || cCourse < 0) {
                Debug.Log("The Course is not available. We found " + courses.Length + " courses to choose from and course " + cCourse + " was requested.");
                cHole = 0;
                gameTotal = 0;
                return;
            }
            courseSettings st = courses[cCourse].GetComponent<courseSettings>();
            for (int i = 0; i < st.coursePar.Length; i++) {
                holePar[i] = st.coursePar[i];
            }
            for (int i = 0; i < st.courseLevels.Length; i++) {
                holeLevel[i] = st.courseLevels[i];
            }
            cHole = PlayerPrefs.GetInt("hole");

            // Only strokes that were saved overwrite holeHits; a missing key leaves that entry as
            // it was.
            if (PlayerPrefs.HasKey("stroke01"))
                holeHits[1] = PlayerPrefs.GetInt("stroke01");
            if (PlayerPrefs.HasKey("stroke02"))
                holeHits[2] = PlayerPrefs.GetInt("stroke02");
            if (PlayerPrefs.HasKey("stroke03"))
                holeHits[3] = PlayerPrefs.GetInt("stroke03");
            if (PlayerPrefs.HasKey("stroke04"))
                holeHits[4] = PlayerPrefs.GetInt("stroke04");
            if (PlayerPrefs.HasKey("stroke05"))
                holeHits[5] = PlayerPrefs.GetInt("stroke05");
            if (PlayerPrefs.HasKey("stroke06"))
                holeHits[6] = PlayerPrefs.GetInt("stroke06");
            if (PlayerPrefs.HasKey("stroke07"))
                holeHits[7] = PlayerPrefs.GetInt("stroke07");
            if (PlayerPrefs.HasKey("stroke08"))
                holeHits[8] = PlayerPrefs.GetInt("stroke08");
            if (PlayerPrefs.HasKey("stroke09"))
                holeHits[9] = PlayerPrefs.GetInt("stroke09");


            // The total is the sum of holes 1 to 9; for example, stored strokes of 3, 2 and 4 with
            // the rest at 0 give 9.
            gameTotal = 0;
            for (int count = 1 ; count <= 9; count++) {
                gameTotal += holeHits[count];
            }

        }
     }

    /// <summary>
    /// Writes the course, the hole and the strokes for holes 1 to 9, then PlayerPrefs.Save flushes
    /// them to disk.
    /// </summary>
    public void SaveSettings()  {
        PlayerPrefs.SetInt("course", cCourse);
        PlayerPrefs.SetInt("hole", cHole);

        PlayerPrefs.SetInt("stroke01", holeHits[1]);
        PlayerPrefs.SetInt("stroke02", holeHits[2]);
        PlayerPrefs.SetInt("stroke03", holeHits[3]);
        PlayerPrefs.SetInt("stroke04", holeHits[4]);
        PlayerPrefs.SetInt("stroke05", holeHits[5]);
        PlayerPrefs.SetInt("stroke06", holeHits[6]);
        PlayerPrefs.SetInt("stroke07", holeHits[7]);
        PlayerPrefs.SetInt("stroke08", holeHits[8]);
        PlayerPrefs.SetInt("stroke09", holeHits[9]);
        
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Called by menuManager when resume game is selected
    /// Or when starting a new game we just resume the prefs game and load the appropriate level
    /// </summary>
    public void ResumeGame()
    {
        // Unlike LoadNextLevel, this does not advance cHole or check for an ad, so the saved hole
        // is loaded again.
        bool lastHole = LastLevel();
        if (!lastHole) {
            SceneManager.LoadScene(holeLevel[cHole]);
        } else {
            cHole = 0; //When game is finished it reset to the first level
            SaveSettings();
        }
    }

    //This is called from menu manager when we are starting a fresh game - we need to reset prefs mainly since we pasue the game and allow a
    //resume game to restart where we left off. BUt if we are starting a fresh game then we need to clear out the old settings.
    public void CancelResumeGame()
    {
        cCourse = -1; //This resets the resume option on the menu_game which just calls resume game option in our setting script
        cHole = 0;
        PlayerPrefs.SetInt("course", cCourse);
        PlayerPrefs.SetInt("hole", cHole);
        PlayerPrefs.Save();
        // ResetSettings calls SaveSettings, which writes course -1 and hole 0 again along with
        // zeroed strokes. On the next launch LoadSettings sees course -1 and takes its
        // out-of-range branch.
        ResetSettings();
    }

    public void PauseGame()
    {
        gamePaused = true;
    }

    public void UnpauseGame()
    {
        gamePaused = false;
    }

    /// <summary>
    /// Each volume setter stores its value in PlayerPrefs and saves at once; the getters return the
    /// cached field that LoadSettings first filled.
    /// </summary>
    public void setSfxVolume(float volume)
    {
        m_sfxVolume = volume;
        PlayerPrefs.SetFloat("sfxVolume",m_sfxVolume);
        PlayerPrefs.Save();
    }

    public float getSfxVolume()
    {
        return m_sfxVolume;
    }

    public void setMusicVolume(float volume)
    {
        m_musicVolume = volume;
        PlayerPrefs.SetFloat("musicVolume", m_musicVolume);
        PlayerPrefs.Save();
    }

    public float getMusicVolume()
    {
        return m_musicVolume;
    }


    public void setMasterVolume(float volume)
    {
        m_masterVolume = volume;
        PlayerPrefs.SetFloat("masterVolume", m_masterVolume);
        PlayerPrefs.Save();
    }

    public float getMasterVolume()
    {
        return m_masterVolume;
    }

    public void ResetAchivements()
    {
        UM_GameServiceManager.Instance.ResetAchievements();
    }

    public void RestorePurchases()
    {
        UM_InAppPurchaseManager.Client.RestorePurchases();
    }


    /// <summary>
    /// A stored pMGB of 1 counts as purchased without asking the store. Otherwise the store is
    /// asked, and its answer is written to pMGB only when no pMGB exists yet, so a stored 0 stays 0
    /// while the field still takes the store's answer.
    /// </summary>
    void TestGamePurchased()
    {
        if (PlayerPrefs.HasKey("pMGB")) {
            
            gamePurchased = PlayerPrefs.GetInt("pMGB") ==1;
        }
        if (!gamePurchased) {
            gamePurchased = UM_InAppPurchaseManager.Instance.IsProductPurchased(NON_CONSUMABLE_PRODUCT_ID);
            
                
            if (!PlayerPrefs.HasKey("pMGB")) {
                int newP;
                newP = gamePurchased ? 1 : 0;
                PlayerPrefs.SetInt("pMGB",newP);
                PlayerPrefs.Save();
            }
        }

        // Every non-null course is unlocked here whatever the purchase result; the purchase state
        // only decides ads and the buy button.
        for (int count = 0; count < courses.Length; count++) {
            if (courses[count] != null) {
                courses[count].GetComponent<courseSettings>().levelLocked = false;
            }
        }

        // An owned game gets no ad on any hole and no buy button.
        if (gamePurchased) {
            for (int count = 0; count < holeShowAd.Length; count++) {
                holeShowAd[count] = false;
            }

            if (m_menuManager != null) {
                m_menuManager.hideBuyButton();
            }
        } else {
            if (m_menuManager != null) {
                m_menuManager.showBuyButton();
            }
        }
    }

    public void showAchivements() {
        UM_GameServiceManager.Instance.ShowAchievementsUI();
    }

    public void showLeaderboard() {     
        UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
    }

    /// <summary>
    /// Returns at once when the game is already owned. Each call adds the purchase handler, which
    /// removes itself when it runs, and another billing connection handler; the store then reports
    /// back through OnPurchaseFlowFinishedAction.
    /// </summary>
    public void purchaseFullVersion() {
        if (gamePurchased) {
            return;
        }

        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;

        UM_InAppPurchaseManager.Client.Purchase(NON_CONSUMABLE_PRODUCT_ID);
    }



    /**
     * Here we unlock the achievements directly since each
     * leaderboard will correspond 1 to 1 with one
     * achievement.
     * 
     */
    public void updateGameServices(int course, int final, long total)
    {
        // The first-course achievement is always unlocked. For course indices 0 to 9, a negative
        // final unlocks that course's under-par achievement, and total goes to its leaderboard.
        // Any other index gets only the first-course achievement. Example: course 2 with final -3
        // and total 27 unlocks ACH_COURSE03 and submits 27 to LB_COURSE03.
        UM_GameServiceManager.Instance.UnlockAchievement(ACH_FIRST);

        switch (course)
        {
            case 0:

                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE01);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE01, total);
                
                break;
            case 1:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE02);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE02, total);
                break;
            case 2:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE03);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE03, total);
                break;
            case 3:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE04);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE04, total);
                break;
            case 4:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE05);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE05, total);
                break;
            case 5:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE06);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE06, total);
                break;
            case 6:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE07);
                }
                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE07, total);
                break;
            case 7:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE08);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE08, total);
                break;
            case 8:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE09);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE09, total);
                break;
            case 9:
                if (final < 0) {
                    UM_GameServiceManager.Instance.UnlockAchievement(ACH_COURSE10);
                }

                UM_GameServiceManager.Instance.SubmitScore(LB_COURSE10, total);
                break;
        }

    }

    public void unlockHoleAchivements()
    {
        // Strokes for the current hole decide the result. One stroke unlocks hole in one before
        // the zero check, and zero ends the method because the hole was not finished. The
        // difference from par can add a score achievement to a hole in one: one stroke on a par 3
        // gives -2, which also unlocks eagle.
        if (holeHits[cHole] == 1) {
            UM_GameServiceManager.Instance.UnlockAchievement(ACH_HOLE_IN_ONE);
        }

        if (holeHits[cHole] == 0) {
            return;// do nothing cause they didn't finish the level
        }

        int ov = holeHits[cHole] - holePar[cHole];
        if (ov==-1) {
            UM_GameServiceManager.Instance.UnlockAchievement(ACH_BIRDIE);
        }
        if (ov==-2) {
            UM_GameServiceManager.Instance.UnlockAchievement(ACH_EAGLE);
        }
        // Any score of -3 or lower counts here; for example, 1 stroke on a par 5 gives -4.
        if (ov <= -3) {// if they were 3 under par or better
            UM_GameServiceManager.Instance.UnlockAchievement(ACH_ALBETROSS);
        }
        
    }


    /// <summary>
    /// Passes game service connection changes on to the menu when one exists.
    /// </summary>
    private void OnPlayerConnected() {

        if (m_menuManager != null) {
            m_menuManager.GameServiceConnected();
        }
    }

    private void OnPlayerDisconnected() {

        if (m_menuManager != null) {
            m_menuManager.GameServiceDisconnected();
        }
    }


    /// <summary>
    /// Removes itself first, so each purchase call is handled once. It shows success or failure,
    /// then runs TestGamePurchased again to update ads, the buy button and the stored flag.
    /// </summary>
    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        

        if (result.isSuccess) {
            
            if (m_menuManager != null) {
                m_menuManager.showPurchaseSuccess();
             }
        } else {            
          if (m_menuManager != null) {
              m_menuManager.showPurchaseFailed();
                }
        }

        TestGamePurchased();       
    }



    /// <summary>
    /// A successful restore sets pMGB to 1 before TestGamePurchased, which then reads it, turns off
    /// ads and hides the buy button. A failed restore changes nothing.
    /// </summary>
    private void OnPurchaseRestoreFinishedAction(UM_BaseResult result) {
        if (result.IsSucceeded) {

            gamePurchased = true;
            int newP = gamePurchased ? 1 : 0;
            PlayerPrefs.SetInt("pMGB",newP);
            PlayerPrefs.Save();
            TestGamePurchased();

            if (m_menuManager != null) {
                m_menuManager.showPurchaseSuccess();
            }
            

        }
        
    }

    /// <summary>
    /// Removes itself after its first call. On success, ownership is checked through
    /// TestGamePurchased. On failure only the stored pMGB decides, and unlike TestGamePurchased,
    /// courses are unlocked here only when it says the game is purchased.
    /// </summary>
    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

        if (result.isSuccess) {
             TestGamePurchased();       
        } else {
            if (PlayerPrefs.HasKey("pMGB")) {           
                gamePurchased = PlayerPrefs.GetInt("pMGB") ==1;
            }

            if (gamePurchased) {
                for (int count = 0; count < holeShowAd.Length; count++) {
                    holeShowAd[count] = false;
                }

                for (int count = 0; count < courses.Length; count++) {
                    if (courses[count] != null) {
                        courses[count].GetComponent<courseSettings>().levelLocked = false;
                    }
                }

                if (m_menuManager != null) {
                    m_menuManager.hideBuyButton();
                }
            } else {
                if (m_menuManager != null) {
                    m_menuManager.showBuyButton();
                }
            }
        }
    }
}
