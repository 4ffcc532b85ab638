/*
 * Drives the bounce game end to end through helpers inherited from GameTest. Start begins a run,
 * optionally with the first-run tutorial still pending. Bounce scores a hit and Miss ends the run,
 * as the assertions after them show. Run plays scripted commands: taps at screen pixels, waits in
 * seconds, button clicks, key presses and the app going to the background and back. Each test
 * reads the result from the printed output, the stubs' records (GameAnalytics.Events,
 * Social.Reported, NotificationService.Pending, PlayerPrefs) and the objects found in the scene.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using com.renlaro.notification;
using GameAnalyticsSDK;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndlessTests : GameTest
{
	[Fact]
	public void TheBallBouncesOnItsColourAndTapsTurnThePolygon ()
	{
		Start ();
		Bounce ();
		Assert.Contains ("triggered....====Ball", output.ToString ());
		Assert.Equal ("1", TextOf ("CountText").text);
		// Sides repeat colours (A B A), so the new colour is another side's, not always another colour.
		Assert.Contains (BallColor, Polygon.Instance.colors.Where ((c, i) => i != Polygon.Instance.currentIndex));

		int sides = Polygon.Instance.sides, index = Polygon.Instance.currentIndex;
		Run ("tap 100 960");
		// A left tap steps back one side, wrapping. Adding sides first keeps the value
		// non-negative, so with 3 sides index 0 becomes (0 + 3 − 1) % 3 = 2.
		Assert.Equal ((index + sides - 1) % sides, Polygon.Instance.currentIndex);
		Run ("tap 1000 960", "tap 1000 960", "wait 0.5");
		Assert.Equal ((index + 1) % sides, Polygon.Instance.currentIndex);
		// After one net step right, the expected angle is a turn of −360/sides, which eulerAngles
		// wraps into 0..360: 3 sides give 240, checked to one decimal.
		Assert.Equal (360f - 360f / sides, Polygon.Instance.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void EveryFiveBouncesThePolygonGetsASide ()
	{
		Start ();
		for (int i = 0; i < 5; i++) {
			Bounce ();
		}
		var polygon = Polygon.Instance;
		Assert.Equal (4, polygon.sides);
		Assert.Equal (8, polygon.transform.childCount);
		// The colours: colorCount palette picks, repeated round the sides.
		int colours = LevelGameLogicBase.Instance.colorCount;
		Assert.InRange (colours, 2, 4);
		Assert.Equal (4, polygon.colors.Length);
		Assert.All (Enumerable.Range (0, 4), j => Assert.Equal (polygon.colors [j % colours], polygon.colors [j]));
	}

	[Fact]
	public void AWrongColourEndsTheGameWithItsScore ()
	{
		Start ();
		Bounce ();
		Bounce ();
		Miss ();
		Assert.Contains ("particles:", output.ToString ());
		Run ("wait 0.3");
		Assert.InRange (Polygon.Instance.transform.GetChild (0).GetComponent<Image> ().color.a, 0, .9f);
		Assert.NotEqual (0, ((RectTransform)GameObject.Find ("BattlePanel").transform).anchoredPosition.x);

		// Two bounces give a score of 2, which the assertions below find in the analytics event,
		// the saved Home level integer, the leaderboard report and the score text.
		Run ("wait 1");
		Assert.Contains ("design INFINITY:EDGE:2", GameAnalytics.Events);
		Assert.Equal (2, MadLevelProfile.GetLevelInteger ("Home", "score"));
		Assert.Contains ("score YOUR_LEADERBOARD_ID 2", Social.Reported);
		Assert.Equal ("SCORED  2 ! ", TextOf ("ScoreText").text);
		// Off the battle panel, leaving the app does not pause.
		Run ("background", "foreground");
		Assert.Null (GameObject.Find ("ResumePanel"));

		Run ("click RestartButton");
		Assert.NotNull (GameObject.Find ("BattlePanel"));
		Assert.True (Ball.ShareInstance.gameObject.activeSelf);
		Miss ();
		Run ("wait 1.1");
		var game = LevelGameLogicBase.Instance;
		Run ("key Escape", "wait 0.1");
		Assert.NotSame (game, LevelGameLogicBase.Instance);
		Assert.Equal ("Home", MadLevel.currentLevelName);
	}

	[Fact]
	public void TheTutorialWaitsForALeftThenARightTapOnTheFirstRunOnly ()
	{
		Start (tutorialDone: false);
		Assert.NotNull (GameObject.Find ("GuideLeft"));
		float y = Ball.ShareInstance.transform.position.y;
		Run ("wait 1");
		Assert.Equal (y, Ball.ShareInstance.transform.position.y);

		Run ("tap 100 960", "wait 1.1");
		Assert.Equal ("1", TextOf ("CountText").text);
		Assert.Null (GameObject.Find ("GuideLeft"));
		Assert.NotNull (GameObject.Find ("GuideRight"));
		Run ("tap 1000 960", "wait 1.1");
		Assert.Null (GameObject.Find ("GuidePanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("isSecondClick"));

		// After Engine.Reset, the second Start is also told the tutorial is not done, yet it shows
		// no guide, so the finished tutorial is remembered across runs.
		Engine.Reset ();
		Start (tutorialDone: false);
		Assert.Null (GameObject.Find ("GuidePanel"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesAndHidesTheBallAndResumeGoesOn ()
	{
		Start ();
		var ball = Ball.ShareInstance;
		var body = ball.GetComponent<Rigidbody2D> ();
		var velocity = body.velocity;
		var position = ball.transform.position;
		Run ("click PauseButton", "wait 0.5", "background", "foreground");
		Assert.NotNull (GameObject.Find ("ResumePanel"));
		Assert.False (ball.GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal (position, ball.transform.position);
		Run ("click ResumeButton");
		Assert.Null (GameObject.Find ("ResumePanel"));
		// The saved velocity comes back with one frame of gravity added, 9.81 × 1/60 ≈ 0.16,
		// compared to three decimals.
		Assert.Equal (velocity.y - 9.81f / 60, body.velocity.y, 3);

		Run ("background", "foreground");
		Assert.NotNull (GameObject.Find ("ResumePanel"));
		Assert.True (body.isKinematic);
		Run ("click HomeButton");
		Assert.NotNull (GameObject.Find ("HomePanel"));
		Run ("click PlayButton");
		Assert.Null (GameObject.Find ("HomePanel"));
		Assert.False (body.isKinematic);
	}

	[Fact]
	public void PanelChangesAndLevelsSendTheirEvents ()
	{
		StartLevel ("1");
		Assert.Equal (new [] {
			"design UI:NAV-INF:BATTLE", "design UI:NAV-INF:PAUSE", "design UI:NAV-INF:HOME",
			"design UI:NAV-INF:GOTO_LEVELMODE", "progression Start SameColor:level-3"
		}, GameAnalytics.Events);
	}

	[Fact]
	public void TheBackgroundSchedulesNineRemindersAndComingBackCancelsThem ()
	{
		Start ();
		Assert.Contains ("reminders cancelled", output.ToString ());
		Run ("background");
		var tomorrow = DateTime.Today.AddDays (1);
		var expected = new [] { 0, 2, 4 }.SelectMany (d => new [] { 9, 13, 20 }.Select (h => tomorrow.AddDays (d).AddHours (h)));
		// Adding 30 s and truncating to the minute rounds each time to the nearest minute: 8:59:45
		// and 9:00:29 both give 9:00.
		Assert.Equal (expected, NotificationService.Pending.Select (p => new DateTime (p.Key.AddSeconds (30).Ticks / TimeSpan.TicksPerMinute * TimeSpan.TicksPerMinute)).OrderBy (t => t));
		Run ("foreground");
		Assert.Empty (NotificationService.Pending);

		// A time already past is not scheduled.
		MessagePushController.NotificationMessage ("late", DateTime.Now.AddMinutes (-1), false);
		Assert.Empty (NotificationService.Pending);
	}

	[Fact]
	public void TheMusicStartsOnceAndOutlivesSceneLoads ()
	{
		Start ();
		Run ("click PauseButton", "click HomeButton", "click LevelModeButton", "wait 0.1", "click HomeSprite", "wait 0.1");
		Assert.Equal ("Home", MadLevel.currentLevelName);
		// The round trip to level mode and back Home plays the music once and leaves a single
		// Music(Clone).
		Assert.Single (Regex.Matches (output.ToString (), "sound: music"));
		Assert.Single (Engine.ActiveObjects (), go => go.name == "Music(Clone)");
	}

	[Fact]
	public void TheLogoStepsThroughItsColoursWithItsLettersSpaced ()
	{
		Start ();
		Run ("click PauseButton", "click HomeButton");
		var logo = TextOf ("Logo");
		// Reads the colour before each 0.3 s wait, so eight samples span 2.1 s. Seven distinct
		// colours, with the eighth equal to the first, mean a cycle of seven steps; Distinct uses
		// the stub's exact Color equality.
		var colours = Enumerable.Range (0, 8).Select (i => {
			var colour = logo.color;
			Run ("wait 0.3");
			return colour;
		}).ToList ();
		Assert.Equal (new Color (196 / 255f, 62 / 255f, 25 / 255f), colours [0]);
		Assert.Equal (7, colours.Take (7).Distinct ().Count ());
		Assert.Equal (colours [0], colours [7]);
		// Font size 60 at spacing 20: 12 more between glyphs, the line kept centred.
		Assert.EndsWith ("\"BOUNCE\" glyphs x -30 12 54 96 138 180", Engine.Dump ().Split ('\n').First (l => l.Trim ().StartsWith ("Logo ")).Trim ());
	}

	[Theory]
	[InlineData (TextAnchor.UpperLeft, "0 15 10 0 15 30")]
	[InlineData (TextAnchor.LowerRight, "-10 5 10 -20 -5 10")]
	public void EachLineIsAnchoredByItsAlignment (TextAnchor alignment, string glyphs)
	{
		var text = new GameObject ("Spaced", typeof (RectTransform), typeof (Text), typeof (LetterSpacing)).GetComponent<Text> ();
		text.fontSize = 10;
		text.alignment = alignment;
		text.text = "AB\nCDE";
		text.GetComponent<LetterSpacing> ().spacing = 100;
		// One frame rebuilds the dirty Text and runs LetterSpacing on its mesh before Dump reads
		// it.
		Engine.Frame ();
		Assert.EndsWith ("glyphs x " + glyphs, Engine.Dump ().Trim ());
	}

	[Fact]
	public void APanelButtonPlaysThePopSound ()
	{
		Start ();
		Miss ();
		Run ("wait 1.1", "click RestartHomeButton");
		Assert.Contains ("sound: pop", output.ToString ());
	}

	[Fact]
	public void TheNextColourIsNeverTheCurrentSide ()
	{
		Start ();
		var polygon = Polygon.Instance;
		// i % sides puts currentIndex on each side in turn; the two RandomIndex calls are separate
		// draws.
		for (int i = 0; i < 60; i++) {
			polygon.currentIndex = i % polygon.sides;
			Assert.InRange (polygon.RandomIndex (), 0, polygon.sides - 1);
			Assert.NotEqual (polygon.currentIndex, polygon.RandomIndex ());
		}
	}
}
