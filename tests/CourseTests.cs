/*
 * Plays whole courses through scene loads and asserts what each step leaves behind: the main menu
 * resetting a saved run, choosing a course, the ball and camera at a hole's start, strokes, going
 * out of bounds, sinking, the score cards and leaving a course. Each test starts from a scene load
 * or the inherited StartCourse, advances time only by running host frames, and then reads the
 * Settings, Piece, Canvas and PlayerPrefs state. Sounds are checked through the names recorded in
 * an AudioSource's played list.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Playing a course, as the example joins the scenes.</summary>
public class CourseTests : WorldTest {

	/// <summary>
	/// True if any clip of that name appears in the source's played record, whatever its order or
	/// how often it played.
	/// </summary>
	static bool Played (Component source, string clip) {
		return source.GetComponent<AudioSource>().played.Any(c => c.name == clip);
	}

	[Fact]
	public void MainMenuResetsTheRunAndItsButtonsLoadQuit () {
		PlayerPrefs.SetInt("course", 0);
		PlayerPrefs.SetInt("hole", 4);
		PlayerPrefs.SetInt("stroke02", 5);
		SceneManager.LoadScene("MainMenu");
		Host.RunFrame();
		Assert.Equal(0, Settings.cHole);
		Assert.Equal(0, Settings.holeHits[2]);
		MainMenu menu = Find<MainMenu>("MainMenu");
		menu.OnQuitBtn();
		Assert.True(Application.quitRequested);
		menu.OnStartBtn();
		Assert.Equal("Meadow 1", Scene);
		// The menu is loaded again because Start has already left it for the first course.
		SceneManager.LoadScene("MainMenu");
		Find<MainMenu>("MainMenu").OnOptionsBtn();
		Assert.Equal("Options", Scene);
	}

	[Fact]
	public void ChoosingACourseCopiesItAndLoadsHoleOneWithAdsOnFlaggedHoles () {
		SceneManager.LoadScene("MainMenu");
		Host.RunFrame();
		Find<CourseSelect>("MainMenu").SelectCourse(1);
		Assert.Equal("Canyon 1", Scene);
		Assert.Equal(3, Settings.holePar[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("course"));
		Assert.Equal(1, PlayerPrefs.GetInt("hole"));
		Settings.LoadNextLevel();
		Assert.Equal(0, Advertisement.shown);
		Settings.LoadNextLevel();
		Assert.Equal("Canyon 3", Scene);
		Assert.Equal(1, Advertisement.shown);
	}

	[Fact]
	public void AnUnknownCourseFallsBackToCourseZero () {
		// 7 names no course, so the run takes course 0 and opens its first hole.
		StartCourse(7);
		Assert.Equal(0, Settings.cCourse);
		Assert.Equal("Meadow 1", Scene);
	}

	[Fact]
	public void AHoleMakesBallAndCameraAtTheStartPointAndLocksTheCursor () {
		StartCourse();
		Vector3 startPoint = GameObject.Find("CreatePoint").transform.position;
		// Unity's Vector3 == compares within a small tolerance, so exact float agreement is not
		// needed here or in the other position checks.
		Assert.True(Ball.transform.position == startPoint);
		Assert.True(GameObject.FindWithTag("cam").transform.position == startPoint);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(Cursor.visible);
		Assert.Equal(1, Piece.cHole);
	}

	[Fact]
	public void AHoleWithoutSettingsIsHole18WithPar1AndStillShowsItsCard () {
		SceneManager.LoadScene("Meadow 1");
		Host.RunFrame();
		Assert.Equal(18, Piece.cHole);
		Player.PlayHole();
		Assert.Equal("18", Canvas.htHole.text);
		Assert.Equal("1", Canvas.phPar.text);
		Assert.True(Canvas.scoreCard.activeSelf);
		Assert.True(Canvas.finalCard.activeSelf);
	}

	[Fact]
	public void TheCameraSitsOnTheBallAndTurnsByTheAxisTimesSensitivity () {
		StartCourse();
		Transform cam = GameObject.FindWithTag("cam").transform;
		cam.GetComponent<CamControl>().sensitivity = 2f;
		Input.SetAxis("Horizontal", 15f);
		Host.RunFrame();
		// An axis of 15 times a sensitivity of 2 gives a 30° yaw in one frame.
		Assert.True(cam.forward == Quaternion.Euler(0f, 30f, 0f) * Vector3.forward);
		Ball.transform.position = new Vector3(1f, 0f, 1f);
		Host.RunFrame();
		// After the ball is moved, one frame puts the camera back on it.
		Assert.True(cam.position == Ball.transform.position);
	}

	[Fact]
	public void TwoJumpReleasesHitTheBallAlongTheCameraWithTheSwingPower () {
		// A 90° turn points the camera along +x, so the hit should have velocity along x and
		// almost none along z.
		StartCourse();
		Input.SetAxis("Horizontal", 90f);
		Host.RunFrame();
		UnityEngine.UI.Image bar = GameObject.FindWithTag("powerbar").GetComponent<UnityEngine.UI.Image>();
		Sprite[] sprites = Ball.GetComponent<Ball>().pBarTex;
		Input.PressButton("Jump");
		// After 23 frames of charging, the bar shows the sprite at index 2 of the ball's pBarTex.
		Host.RunFrames(23);
		Assert.True(bar.enabled);
		Assert.Equal(2, System.Array.IndexOf(sprites, bar.sprite));
		// The second press releases the swing; two frames later the bar is hidden and exactly one
		// stroke has been counted.
		Input.PressButton("Jump");
		Host.RunFrames(2);
		Assert.False(bar.enabled);
		Vector3 velocity = Ball.GetComponent<Rigidbody>().velocity;
		Assert.Equal(2.07f * (1f - 0.02f), velocity.x, 2);
		Assert.Equal(0f, velocity.z, 3);
		Assert.Equal(1, Piece.hits);
		Assert.Equal(1, Settings.holeHits[1]);
		Assert.True(Played(Piece, "hit"));
	}

	[Fact]
	public void OutOfBoundsPutsTheBallBackWhereItWasHit () {
		// Turned 180° from the cup, a stroke of 3 goes away from it. Dropping the ball to y −6
		// counts as out of bounds, and the ball returns to the start raised by 0.2 while "ah"
		// plays.
		StartCourse();
		Input.SetAxis("Horizontal", 180f);
		Host.RunFrame();
		Player.Stroke(3);
		Host.RunFrames(20);
		Ball.transform.position = new Vector3(0f, -6f, 0f);
		Host.RunFrame();
		Assert.True(Ball.transform.position == new Vector3(0f, 0.2f, 0f));
		Assert.True(Played(Piece, "ah"));

		// Reaching an object named "Terrain" is also expected to send the ball back: this time to
		// (0, 0.4, 0) with no velocity, and with a second "ah".
		GameObject terrain = new GameObject("Terrain");
		terrain.transform.position = new Vector3(0f, 0.2f, -1f);
		terrain.AddComponent<SphereCollider>().radius = 0.3f;
		Player.Stroke(3);
		Player.Roll();
		Assert.True(Ball.transform.position == new Vector3(0f, 0.4f, 0f));
		Assert.True(Ball.GetComponent<Rigidbody>().velocity == Vector3.zero);
		Assert.Equal(2, Piece.GetComponent<AudioSource>().played.Count(c => c.name == "ah"));
	}

	[Fact]
	public void TheArrowShowsOnlyWhileTheBallRests () {
		StartCourse();
		Renderer arrow = Find<Renderer>("Arrow");
		Assert.True(arrow.enabled);
		// A single frame after a stroke of 5 is enough to hide the arrow.
		Player.Stroke(5);
		Host.RunFrame();
		Assert.False(arrow.enabled);
	}

	[Fact]
	public void SinkingPlaysTheSoundsRecordsTheStrokesAndFreesTheCursor () {
		StartCourse();
		// Sinking on the first hole records one stroke for it, and the cursor becomes visible and
		// free again.
		Player.PlayHole();
		Assert.True(Played(Find<Hole>("Cup"), "ball in hole"));
		Assert.True(Played(Piece, "clap"));
		Assert.Equal(1, Settings.holeHits[1]);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.True(Cursor.visible);
	}

	[Fact]
	public void TheScoreCardShowsLiveStrokesThenTheCardWithAchievements () {
		StartCourse();
		// One short stroke and one roll, followed by a frame, fill the live texts: 1 hit against
		// par 2 on hole 1, with a running total of 1.
		Player.Stroke(1);
		Player.Roll();
		Host.RunFrame();
		Assert.Equal("1", Canvas.phHits.text);
		Assert.Equal("2", Canvas.phPar.text);
		Assert.Equal("1", Canvas.htHole.text);
		Assert.Equal("1", Canvas.htTotal.text);
		Assert.False(Canvas.scoreCard.activeSelf);
		// Sinking adds a second stroke, so hole 1 shows 2. The card also takes its pars from the
		// course, hides the pause button and the ball controls, and unlocks no achievement for
		// strokes equal to par.
		Player.PlayHole();
		Assert.True(Canvas.scoreCard.activeSelf);
		Assert.False(Canvas.finalCard.activeSelf);
		Assert.Equal("2", Canvas.par[1].text);
		Assert.Equal("3", Canvas.par[2].text);
		Assert.Equal("2", Canvas.hits[1].text);
		Assert.Equal("2", Canvas.totalScore.text);
		Assert.Null(GameObject.FindWithTag("pauseBtn"));
		Assert.False(GameObject.FindWithTag("menumanager").GetComponent<beffio.OneMinuteGUI.InGameMenuManager>().ballControls.activeSelf);
		Assert.Empty(UM_GameServiceManager.Instance.achievements);
	}

	[Fact]
	public void TheFinalCardScoresAgainstParAndSendsTheCourseScore () {
		StartCourse();
		// Every hole before the last is given par + 1. With cHole 8, LoadNextLevel moves to the
		// final hole, so sinking there shows the final card with no next button.
		for (int hole = 1; hole <= 8; hole++) {
			Settings.holeHits[hole] = Settings.holePar[hole] + 1;
		}
		Settings.cHole = 8;
		Settings.LoadNextLevel();
		Host.RunFrame();
		Player.PlayHole();
		Assert.True(Canvas.finalCard.activeSelf);
		Assert.False(Canvas.nextBtn.activeSelf);
		Assert.Equal("7", Canvas.finalScoreTotal.text);
		Assert.Equal(21 + 8 + 2, UM_GameServiceManager.Instance.scores[Settings.LB_COURSE01]);
		Assert.Contains(Settings.ACH_FIRST, UM_GameServiceManager.Instance.achievements);
		Assert.DoesNotContain(Settings.ACH_COURSE01, UM_GameServiceManager.Instance.achievements);
		Canvas.OnFinishBtn();
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(-1, PlayerPrefs.GetInt("course"));
	}

	[Fact]
	public void NextLoadsTheNextHoleAndQuitGoesBackToTheMenuWithTheRunCleared () {
		StartCourse();
		Player.PlayHole();
		Canvas.OnNextBtn();
		Assert.Equal("Meadow 2", Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("hole"));
		// The reference is kept so the check after quitting can use Unity's overloaded ==, which
		// is true for a destroyed object; quitting therefore destroys that Settings and clears the
		// saved course and hole.
		Settings old = Settings;
		Host.RunFrame();
		Canvas.OnQuitBtn();
		Assert.Equal("MainMenu", Scene);
		Assert.True(old == null);
		Assert.Equal(-1, PlayerPrefs.GetInt("course"));
		Assert.Equal(0, PlayerPrefs.GetInt("hole"));
	}
}
