using System;
using System.IO;
using com.renlaro.notification;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One static world: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test is a fresh run of the game with its own saved data; what it prints is kept in output.
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		Engine.Reset ();
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "bounce-tests", Guid.NewGuid ().ToString ());
		UnityEngine.Random.InitState (7);
		GameAnalytics.Events.Clear ();
		Social.Reported.Clear ();
		NotificationService.Pending.Clear ();
		DontDestroy.IsHaveMusicBk = false;
		Console.SetOut (output);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		Engine.Reset ();
	}

	protected static void Start (bool tutorialDone = true)
	{
		if (tutorialDone) {
			PlayerPrefs.SetInt ("isFirstClick", 1);
			PlayerPrefs.SetInt ("isSecondClick", 1);
		}
		Play.Start ();
		Run ("wait 0.1");
	}

	protected static void StartLevel (string name)
	{
		Start ();
		Run ("click PauseButton", "click HomeButton", "click LevelModeButton", "click Level" + name, "wait 0.1");
	}

	protected static void Run (params string[] commands)
	{
		foreach (var command in commands) {
			Play.Execute (command);
		}
	}

	protected static Text TextOf (string name)
	{
		return GameObject.Find (name).GetComponent<Text> ();
	}

	protected static Color BallColor {
		get { return Ball.ShareInstance.GetComponent<SpriteRenderer> ().color; }
	}

	// Turns the polygon right until the side below has the ball's colour, then waits for the bounce
	// and the new colour.
	protected static void Bounce ()
	{
		for (int i = 0; Polygon.Instance.CurrentColor () != BallColor; i++) {
			Assert.True (i < 10, "no side of the ball's colour");
			Run ("tap 900 960");
		}
		int count = Ball.ShareInstance.bounceCount;
		for (int i = 0; Ball.ShareInstance.bounceCount == count; i++) {
			Assert.True (i < 60, "no bounce");
			Run ("wait 0.05");
		}
		Run ("wait 0.25");
	}

	// Turns a side of another colour below the ball and waits for it to land there.
	protected static void Miss ()
	{
		for (int i = 0; Polygon.Instance.CurrentColor () == BallColor; i++) {
			Assert.True (i < 10, "every side has the ball's colour");
			Run ("tap 900 960");
		}
		for (int i = 0; Ball.ShareInstance.gameObject.activeSelf; i++) {
			Assert.True (i < 60, "the ball did not land");
			Run ("wait 0.05");
		}
	}
}
