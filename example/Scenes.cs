using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using beffio.OneMinuteGUI;

/// <summary>
/// The host's scenes, built in code: the objects and field values that Unity's scene files would
/// hold. Hole scenes are named after their course and number, such as "Meadow 3".
/// </summary>
public static class Scenes {

	public static void Register () {
		SceneManager.builder = Build;
	}

	/// <summary>
	/// Only the last space-separated word counts, so "Meadow 3" and "Canyon 3" build the same hole.
	/// With no space, LastIndexOf gives -1 and the whole name is parsed; a last word that is not an
	/// integer builds nothing.
	/// </summary>
	static void Build (string scene) {
		int hole;
		if (scene == "MainMenu") {
			MainMenu();
		} else if (int.TryParse(scene.Substring(scene.LastIndexOf(' ') + 1), out hole)) {
			Hole(hole);
		}
	}

	public static void MainMenu () {
		// Each course needs at least nine pars. Meadow's add up to 24 and Canyon's to 27.
		GameObject[] courses = { Course("Meadow", false, 2, 3, 2, 4, 2, 3, 2, 3, 3), Course("Canyon", true, 3, 3, 3, 3, 3, 3, 3, 3, 3) };
		for (int i = 0; i < courses.Length; i++) {
			GameObject button = new GameObject("Course " + i);
			buttonLocked lockCheck = button.AddComponent<buttonLocked>();
			lockCheck.course = courses[i];
			lockCheck.lockedObject = Child(button, "Lock");
		}
		// Made before Settings, whose Awake finds it by the "menumanager" tag.
		MenuManager();
		Settings settings = new GameObject("Settings") { tag = "settings" }.AddComponent<Settings>();
		// The scene's own values: the first course's holes and pars.
		settings.holeLevel = (string[])courses[0].GetComponent<courseSettings>().courseLevels.Clone();
		// Cloned because Settings copies other courses' values into these arrays entry by entry,
		// which would otherwise overwrite the first course's own arrays.
		settings.holePar = (int[])courses[0].GetComponent<courseSettings>().coursePar.Clone();
		// Ten entries, indexed by hole number like the course arrays; entry 0 is not a hole.
		settings.holeHits = new int[10];
		settings.holeShowAd = new bool[10];
		// LoadNextLevel checks the flag after advancing, so the ad comes on the way into hole 3.
		settings.holeShowAd[3] = true;
		settings.courses = courses;
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<MainMenu>();
		menu.AddComponent<CourseSelect>();
	}

	/// <summary>A course asset: the pars and scenes of holes 1 to 9 (entry 0 is not a hole).</summary>
	static GameObject Course (string name, bool locked, params int[] pars) {
		courseSettings course = GameObject.Prefab(name).AddComponent<courseSettings>();
		course.coursePar = new int[10];
		course.courseLevels = new string[10];
		course.courseLevels[0] = "MainMenu";
		// Pars past the ninth are ignored; fewer than nine throw.
		for (int i = 1; i <= 9; i++) {
			course.coursePar[i] = pars[i - 1];
			course.courseLevels[i] = name + " " + i;
		}
		course.levelLocked = locked;
		return course.gameObject;
	}

	public static InGameMenuManager MenuManager () {
		GameObject manager = new GameObject("MenuManager") { tag = "menumanager" };
		InGameMenuManager menu = manager.AddComponent<InGameMenuManager>();
		menu.ballControls = Child(manager, "BallControls");
		menu.strokeLimit = Child(manager, "StrokeLimit", false);
		menu.buyButton = Child(manager, "BuyButton", false);
		menu.gameServiceButtons = Child(manager, "GameServiceButtons", false);
		menu.purchaseSuccess = Child(manager, "PurchaseSuccess", false);
		menu.purchaseFailed = Child(manager, "PurchaseFailed", false);
		return menu;
	}

	/// <summary>A hole: the cup lies further and turned aside from hole to hole; hole 9 is out of reach of one stroke.</summary>
	public static void Hole (int number) {
		// Hole 1 lies 4 units away, hole 8 lies 11 and hole 9 lies 24.
		float distance = number == 9 ? 24f : 3f + number;
		// number % 3 gives 0, 1 or 2, so the turn is -30, 0 or 30 degrees: hole 1 goes straight,
		// hole 2 turns 30 and hole 3 turns -30.
		float turn = (number % 3 - 1) * 30f;

		GameObject ball = GameObject.Prefab("Ball");
		ball.tag = "ball";
		ball.AddComponent<Ball>().pBarTex = Assets<Sprite>("power", 19);
		ball.AddComponent<Rigidbody>().drag = 1f;
		ball.AddComponent<SphereCollider>().radius = 0.1f;
		GameObject cam = GameObject.Prefab("Camera");
		cam.tag = "cam";
		cam.AddComponent<CamControl>().sensitivity = 1f;

		GameObject start = new GameObject("StartPiece") { tag = "start" };
		start.AddComponent<AudioSource>();
		StartPiece piece = start.AddComponent<StartPiece>();
		piece.createPoint = new GameObject("CreatePoint");
		piece.ball = ball;
		piece.camControl = cam;
		piece.aah = new AudioClip { name = "ah" };
		piece.clap = new AudioClip { name = "clap" };
		piece.ballHit = new AudioClip { name = "hit" };
		new GameObject("BallPoint");
		new GameObject("Limit") { tag = "limit" }.transform.position = new Vector3(0f, -5f, 0f);

		GameObject cup = new GameObject("Cup");
		// Hole 2, at 5 units and 30 degrees about the vertical, lands near (2.50, 0, 4.33).
		cup.transform.position = Quaternion.Euler(0f, turn, 0f) * new Vector3(0f, 0f, distance);
		cup.AddComponent<AudioSource>();
		cup.AddComponent<Hole>().ballInHole = new AudioClip { name = "ball in hole" };
		cup.AddComponent<SphereCollider>().isTrigger = true;
		GameObject pole = Child(cup, "Pole");
		pole.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		pole.AddComponent<Pole>().poleNumber = Assets<Texture>("number", 19);
		GameObject arrow = new GameObject("Arrow");
		arrow.AddComponent<Renderer>();
		arrow.AddComponent<Arrow>();

		Canvas();
		MenuManager();
	}

	static void Canvas () {
		GameObject canvas = new GameObject("Canvas");
		CanvasControl control = canvas.AddComponent<CanvasControl>();
		control.scoreCard = Child(canvas, "ScoreCard");
		control.finalCard = Child(canvas, "FinalCard");
		control.par = new Text[10];
		control.hits = new Text[10];
		for (int i = 0; i < 10; i++) {
			control.par[i] = Label(control.scoreCard, "Par " + i);
			control.hits[i] = Label(control.scoreCard, "Strokes " + i);
		}
		control.totalScore = Label(control.scoreCard, "Total");
		control.quitBtn = Child(control.scoreCard, "Quit");
		control.nextBtn = Child(control.scoreCard, "Next");
		control.finalScoreTotal = Label(control.finalCard, "Score");
		control.phHits = Label(canvas, "Strokes");
		control.phPar = Label(canvas, "Par");
		control.htHole = Label(canvas, "Hole");
		control.htTotal = Label(canvas, "Total");
		Child(canvas, "Pause").tag = "pauseBtn";
		GameObject powerBar = Child(canvas, "PowerBar");
		powerBar.tag = "powerbar";
		powerBar.AddComponent<Image>();
	}

	static GameObject Child (GameObject parent, string name, bool active = true) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	static Text Label (GameObject parent, string name) {
		return Child(parent, name).AddComponent<Text>();
	}

	/// <summary>Blank placeholders for the art, named by their number.</summary>
	static T[] Assets<T> (string name, int count) where T : Object, new() {
		T[] assets = new T[count];
		for (int i = 0; i < count; i++) {
			assets[i] = new T { name = name + " " + i };
		}
		return assets;
	}
}
