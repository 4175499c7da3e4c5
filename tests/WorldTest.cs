using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's world is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world, empty PlayerPrefs and fresh service stand-ins.</summary>
public abstract class WorldTest {
	protected WorldTest () {
		Host.Reset();
		Scenes.Register();
	}

	protected static T Find<T> (string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static Settings Settings => GameObject.FindWithTag("settings").GetComponent<Settings>();
	protected static StartPiece Piece => GameObject.FindWithTag("start").GetComponent<StartPiece>();
	protected static GameObject Ball => GameObject.FindWithTag("ball");
	protected static CanvasControl Canvas => Find<CanvasControl>("Canvas");
	protected static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>The main menu, then a course chosen, up to the first frame of hole 1.</summary>
	protected static void StartCourse (int course = 0) {
		SceneManager.LoadScene("MainMenu");
		Host.RunFrame();
		Find<CourseSelect>("MainMenu").SelectCourse(course);
		Host.RunFrame();
	}
}
