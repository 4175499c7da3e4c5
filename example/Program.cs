using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// What a player does: turns the camera, presses Jump and watches the power bar. Every number is the game's.
/// </summary>
public static class Player {

	/// <summary>Turns the camera toward the cup with the Horizontal axis, for one frame.</summary>
	public static void Aim () {
		Transform cam = GameObject.FindWithTag("cam").transform;
		Vector3 toCup = GameObject.Find("Cup").transform.position - cam.position;
		double turn = (Math.Atan2(toCup.x, toCup.z) - Math.Atan2(cam.forward.x, cam.forward.z)) * 180.0 / Math.PI;
		turn = (turn + 540.0) % 360.0 - 180.0;
		Input.SetAxis("Horizontal", (float)turn / cam.GetComponent<CamControl>().sensitivity);
		Host.RunFrame();
	}

	/// <summary>Jump starts the swing; Jump again once the power bar shows this power.</summary>
	public static void Stroke (int power) {
		Sprite[] bar = GameObject.FindWithTag("ball").GetComponent<Ball>().pBarTex;
		Image powerBar = GameObject.FindWithTag("powerbar").GetComponent<Image>();
		Input.PressButton("Jump");
		Host.RunFrame();
		for (int frame = 0; frame < 1000 && Array.IndexOf(bar, powerBar.sprite) < power; frame++) {
			Host.RunFrame();
		}
		Input.PressButton("Jump");
		Host.RunFrame();
	}

	/// <summary>Runs frames until the ball rests or the score card shows.</summary>
	public static void Roll () {
		Rigidbody ball = GameObject.FindWithTag("ball").GetComponent<Rigidbody>();
		GameObject scoreCard = GameObject.Find("Canvas").GetComponent<CanvasControl>().scoreCard;
		for (int frame = 0; frame < 2000 && !scoreCard.activeSelf; frame++) {
			Host.RunFrame();
			if (ball.velocity == Vector3.zero) {
				return;
			}
		}
	}

	/// <summary>Strokes toward the cup, a little past it, until the hole is done.</summary>
	public static void PlayHole () {
		GameObject scoreCard = GameObject.Find("Canvas").GetComponent<CanvasControl>().scoreCard;
		for (int stroke = 0; stroke < 5 && !scoreCard.activeSelf; stroke++) {
			Aim();
			float distance = (GameObject.Find("Cup").transform.position - GameObject.FindWithTag("ball").transform.position).magnitude;
			Stroke(Math.Min((int)distance + 1, 18));
			Roll();
		}
	}
}

public static class Program {

	public static void Main () {
		Scenes.Register();
		SceneManager.LoadScene("MainMenu");
		Host.RunFrame();
		GameObject.Find("MainMenu").GetComponent<CourseSelect>().SelectCourse(0);
		CanvasControl canvas = null;
		for (int hole = 0; hole < 9; hole++) {
			Host.RunFrame();
			Player.PlayHole();
			canvas = GameObject.Find("Canvas").GetComponent<CanvasControl>();
			Console.WriteLine("hole " + canvas.htHole.text + ": par " + canvas.phPar.text + ", strokes " + canvas.phHits.text + ", total " + canvas.htTotal.text);
			if (canvas.finalCard.activeSelf) {
				break;
			}
			canvas.OnNextBtn();
		}
		Console.WriteLine("final card: " + canvas.finalScoreTotal.text + " against par");
		foreach (var score in UM_GameServiceManager.Instance.scores) {
			Console.WriteLine("leaderboard " + score.Key + ": " + score.Value);
		}
		Console.WriteLine("achievements: " + string.Join(", ", UM_GameServiceManager.Instance.achievements));
		canvas.OnFinishBtn();
		Host.RunFrame();
		Console.WriteLine("back to " + SceneManager.GetActiveScene().name);
	}
}
