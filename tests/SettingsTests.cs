/*
 * Exercises the Settings object's public calls from the main menu and from holes, along with the
 * menu overlays they switch. These calls cover course locks, the stroke limit, progress saved to
 * PlayerPrefs, pausing, volumes, game-service achievements and purchases. OpenMenu opens a fresh
 * main menu, and the stroke helpers play short strokes that each end with the ball rested for a
 * frame. Results are read from Settings fields, the in-game menu's objects and the UM_ service
 * managers' records.
 */
using beffio.OneMinuteGUI;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The settings' public calls and the checks beside them.</summary>
public class SettingsTests : WorldTest {

	static InGameMenuManager Menu => GameObject.FindWithTag("menumanager").GetComponent<InGameMenuManager>();

	/// <summary>A new main menu scene whose scripts are awake but not started, as at the first frame.</summary>
	static void OpenMenu () {
		// The settings object found by tag is destroyed before the load, so the Settings read
		// afterwards comes from the new menu rather than an earlier scene.
		if (GameObject.FindWithTag("settings")) {
			Object.Destroy(GameObject.FindWithTag("settings"));
		}
		SceneManager.LoadScene("MainMenu");
	}

	[Fact]
	public void TheLockOverlayFollowsTheCourseAndTheBillingCheckUnlocksCourses () {
		OpenMenu();
		// Course 0 shows no lock overlay and course 1 does, yet the billing check has still
		// cleared course 1's levelLocked.
		Assert.False(GameObject.Find("Course 0").GetComponent<buttonLocked>().lockedObject.activeSelf);
		Assert.True(GameObject.Find("Course 1").GetComponent<buttonLocked>().lockedObject.activeSelf);
		Assert.False(Settings.courses[1].GetComponent<courseSettings>().levelLocked);
	}

	/// <summary>Turns from the cup, then short strokes, each followed until the ball has rested a frame.</summary>
	static void ShortStrokesAwayFromTheCup (int strokes) {
		Input.SetAxis("Horizontal", 180f);
		Host.RunFrame();
		ShortStrokes(strokes);
	}

	static void ShortStrokes (int strokes) {
		// Each stroke rolls out and gets one more frame, so the ball is at rest before the next
		// stroke.
		for (int stroke = 1; stroke <= strokes; stroke++) {
			Player.Stroke(1);
			Player.Roll();
			Host.RunFrame();
		}
	}

	[Fact]
	public void TheStrokeLimitPausesAtParPlusMarginAndNotBefore () {
		StartCourse();
		// Meadow hole 1 has par 2. Three strokes leave the game running, and the fourth is the
		// first to pause it and show the stroke limit.
		ShortStrokesAwayFromTheCup(3);
		Assert.False(Settings.gamePaused);
		Assert.False(Menu.strokeLimit.activeSelf);
		ShortStrokes(1);
		Assert.True(Settings.gamePaused);
		Assert.True(Menu.strokeLimit.activeSelf);
	}

	[Fact]
	public void WithoutSettingsTheStrokeLimitShowsTheScoreCard () {
		// Without Settings the hole has par 1, so three strokes reach the limit, and on the next
		// frame the score card shows.
		SceneManager.LoadScene("Meadow 1");
		Host.RunFrame();
		ShortStrokesAwayFromTheCup(3);
		Assert.True(Menu.strokeLimit.activeSelf);
		Host.RunFrame();
		Assert.True(Canvas.scoreCard.activeSelf);
	}

	[Fact]
	public void ProgressIsReadBackResumedAndCleared () {
		StartCourse();
		Player.PlayHole();
		Canvas.OnNextBtn();
		// Reopening the menu reads the run back from PlayerPrefs: course 0, hole 2 and one stroke
		// on hole 1.
		OpenMenu();
		Assert.Equal(0, Settings.cCourse);
		Assert.Equal(2, Settings.cHole);
		Assert.Equal(1, Settings.holeHits[1]);
		Assert.Equal(1, Settings.gameTotal);
		Settings.ResumeGame();
		Assert.Equal("Meadow 2", Scene);
		// Cancelling clears the run: course −1, hole 0 and per-hole keys such as "stroke01" set to
		// 0.
		Settings.CancelResumeGame();
		Assert.Equal(-1, PlayerPrefs.GetInt("course"));
		Assert.Equal(0, PlayerPrefs.GetInt("hole"));
		Assert.Equal(0, PlayerPrefs.GetInt("stroke01"));
	}

	[Fact]
	public void ASavedCourseThatNoLongerExistsIsIgnored () {
		// There is no course 5, so the saved hole and strokes are not loaded, and the hole names
		// stay those of course 0.
		PlayerPrefs.SetInt("course", 5);
		PlayerPrefs.SetInt("hole", 3);
		PlayerPrefs.SetInt("stroke01", 4);
		OpenMenu();
		Assert.Equal(0, Settings.cHole);
		Assert.Equal(0, Settings.holeHits[1]);
		Assert.Equal("Meadow 1", Settings.holeLevel[1]);
	}

	[Fact]
	public void WhilePausedBallAndCameraIgnoreInputAndPausingDropsACharge () {
		StartCourse();
		UnityEngine.UI.Image bar = GameObject.FindWithTag("powerbar").GetComponent<UnityEngine.UI.Image>();
		Transform cam = GameObject.FindWithTag("cam").transform;
		Input.PressButton("Jump");
		Host.RunFrame();
		Assert.True(bar.enabled);
		// Pausing while charging hides the bar. Inputs given during the pause neither charge nor
		// turn the camera.
		Settings.PauseGame();
		Input.PressButton("Jump");
		Input.SetAxis("Horizontal", 40f);
		Host.RunFrame();
		Assert.False(bar.enabled);
		Assert.True(cam.forward == Vector3.forward);
		Settings.UnpauseGame();
		Input.PressButton("Jump");
		Input.SetAxis("Horizontal", 40f);
		// After unpausing, the bar charges again without a hit, and an axis of 40 turns the camera
		// 40°.
		Host.RunFrames(2);
		Assert.True(bar.enabled);
		Assert.Equal(0, Piece.hits);
		Assert.True(cam.forward == Quaternion.Euler(0f, 40f, 0f) * Vector3.forward);
	}

	[Fact]
	public void VolumesAreKeptAndReadBackWithTenWhenNoneIsSet () {
		OpenMenu();
		// With nothing stored, volumes read as 10. Values set before reopening the menu are read
		// back.
		Assert.Equal(10f, Settings.getMusicVolume());
		Settings.setMasterVolume(3f);
		Settings.setMusicVolume(4f);
		Settings.setSfxVolume(5f);
		OpenMenu();
		Assert.Equal(3f, Settings.getMasterVolume());
		Assert.Equal(4f, Settings.getMusicVolume());
		Assert.Equal(5f, Settings.getSfxVolume());
	}

	[Fact]
	public void GameServicesConnectShowAndResetAchievements () {
		OpenMenu();
		UM_GameServiceManager services = UM_GameServiceManager.Instance;
		Assert.True(Menu.gameServiceButtons.activeSelf);
		Settings.showAchivements();
		Settings.showLeaderboard();
		Assert.Equal(new[] { "achievements", "leaderboards" }, services.screensShown);
		Settings.cHole = 1;
		Settings.holePar[1] = 4;
		// With par 4: 1 stroke unlocks hole in one and albatross, 2 eagle, 3 birdie, and 0 or 4
		// unlock nothing. Resetting after each row means every row is checked on its own.
		int[] strokes = { 0, 1, 2, 3, 4 };
		string[][] unlocked = {
			new string[0],
			new[] { Settings.ACH_HOLE_IN_ONE, Settings.ACH_ALBETROSS },
			new[] { Settings.ACH_EAGLE },
			new[] { Settings.ACH_BIRDIE },
			new string[0]
		};
		for (int i = 0; i < strokes.Length; i++) {
			Settings.holeHits[1] = strokes[i];
			Settings.unlockHoleAchivements();
			Assert.Equal(unlocked[i], services.achievements);
			Settings.ResetAchivements();
			Assert.Empty(services.achievements);
		}
	}

	[Fact]
	public void BuyingAndRestoringAnswerUnpaid () {
		OpenMenu();
		// Nothing is marked purchased, so buying shows the failure and keeps the buy button,
		// restoring shows no success, and hole 3 still shows an ad.
		Settings.purchaseFullVersion();
		Assert.True(Menu.purchaseFailed.activeSelf);
		Assert.True(Menu.buyButton.activeSelf);
		Assert.False(Settings.gamePurchased);
		Settings.RestorePurchases();
		Assert.False(Menu.purchaseSuccess.activeSelf);
		Assert.False(Settings.gamePurchased);
		Assert.True(Settings.holeShowAd[3]);
	}

	[Fact]
	public void ARestoredPurchaseHidesTheBuyButtonAndDropsTheAds () {
		OpenMenu();
		// Once the product is marked purchased, restoring unlocks the game, and hole 3 of course 0
		// is reached with no ad shown.
		UM_InAppPurchaseManager.Instance.MarkPurchasedInTest(Settings.NON_CONSUMABLE_PRODUCT_ID);
		Settings.RestorePurchases();
		Assert.True(Settings.gamePurchased);
		Assert.True(Menu.purchaseSuccess.activeSelf);
		Assert.False(Menu.buyButton.activeSelf);
		Find<CourseSelect>("MainMenu").SelectCourse(0);
		Settings.LoadNextLevel();
		Settings.LoadNextLevel();
		Assert.Equal("Meadow 3", Scene);
		Assert.Equal(0, Advertisement.shown);
	}
}
