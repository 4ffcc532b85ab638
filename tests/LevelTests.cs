/*
 * Drives the level scenes through the shared game harness: each test enters a level from the menus
 * or from raw scene arguments and plays it with taps and waits. The tests then check the polygon's
 * sides and colours, the count text, the win and fail panels, navigation between scenes, and the
 * analytics and social records the game leaves behind. Logic casts the current game logic to the
 * level variant, so it is only valid once a level scene is loaded.
 */
using System.Linq;
using GameAnalyticsSDK;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static LevelGameLogicModel Logic {
		get { return (LevelGameLogicModel)LevelGameLogicBase.Instance; }
	}

	[Fact]
	public void LevelSelectStartsLevelsFromTheirArguments ()
	{
		StartLevel ("1");
		// 3_0_2_3: three sides, SameColor with two palette colours in turn, three bounces.
		var polygon = Polygon.Instance;
		Assert.Equal (3, polygon.sides);
		// The indices 0, 1, 0 show the two palette colours alternating around the three sides, not
		// a plain prefix of the palette.
		Assert.Equal (new [] { 0, 1, 0 }.Select (i => polygon.configColors [i]), polygon.colors);
		Assert.Equal ("3", TextOf ("CountText").text);
		Assert.Contains ("progression Start SameColor:level-3", GameAnalytics.Events);
		Bounce ();
		Assert.Equal ("2", TextOf ("CountText").text);

		// 4_1_0_4: DifferentColor takes the whole palette.
		Run ("click PauseButton", "click LevelSelectButton", "click Level2", "wait 0.1");
		Assert.Equal (GameModel.DifferentColor, Logic.gameModel);
		Assert.Equal (4, Polygon.Instance.sides);
		// In DifferentColor mode the polygon holds the palette array itself, so the test checks
		// identity rather than equal contents.
		Assert.Same (Polygon.Instance.configColors, Polygon.Instance.colors);
		Assert.Equal ("4", TextOf ("CountText").text);

		Run ("click PauseButton", "click LevelSelectButton", "wait 0.1", "click PlayButton", "wait 0.1");
		Assert.Equal ("1", MadLevel.currentLevelName);
		Run ("click PauseButton", "click LevelSelectButton", "wait 0.1", "click HomeSprite", "wait 0.1");
		Assert.Equal ("Home", MadLevel.currentLevelName);
	}

	[Fact]
	public void ArgumentsOfAnotherFormKeepTheDefaults ()
	{
		Start ();
		// "7_1" has two fields, not the four that level names carry, so the scene keeps its
		// defaults: level 1, SameColor and a count of 5.
		MadLevel.arguments = "7_1";
		Engine.LoadScene ("Level");
		Run ("wait 0.1");
		Assert.Equal (1, Logic.level);
		Assert.Equal (GameModel.SameColor, Logic.gameModel);
		Assert.Equal ("5", TextOf ("CountText").text);
	}

	[Fact]
	public void ReachingTheTargetCompletesTheLevelAndUnlocksTheNext ()
	{
		StartLevel ("1");
		for (int i = 0; i < 3; i++) {
			Bounce ();
		}
		// Waiting 1.2 seconds gives the completion panel time to show before its text is read.
		Run ("wait 1.2");
		Assert.Equal ("LEVEL  1  COMPLETED", TextOf ("CompleteText").text);
		Assert.Contains ("progression Complete SameColor:level-3", GameAnalytics.Events);
		Assert.Contains ("sound: success", output.ToString ());
		// Exactly five achievement reports are expected, for IDs 1 to 5 in that order, each with
		// its own progress figure.
		Assert.Equal (new [] { "30", "20", "15", "12", "10" }.Select ((p, i) => "progress ACHIEVEMENT_ID_" + (i + 1) + " " + p), Social.Reported);

		Run ("click NextButton", "wait 0.1");
		Assert.Equal ("2", MadLevel.currentLevelName);
		Assert.Equal (4, Polygon.Instance.sides);
		Run ("click PauseButton", "click LevelSelectButton", "click Level3", "wait 0.1");
		for (int i = 0; i < 5; i++) {
			Bounce ();
		}
		Run ("wait 1.2", "click NextButton");
		Assert.Equal ("LevelSelect", MadLevel.currentLevelName);

		// The profile is saved: a new run reads it back.
		Engine.Reset ();
		Assert.Equal (1, MadLevelProfile.GetLevelInteger ("1", "completed"));
		// Level 2 was only visited, never finished, yet it reads as unlocked because level 1 was
		// completed.
		Assert.Equal (0, MadLevelProfile.GetLevelInteger ("2", "locked"));
		Assert.Equal (1, MadLevelProfile.GetLevelInteger ("3", "completed"));
	}

	[Fact]
	public void AWrongColourFailsTheLevel ()
	{
		StartLevel ("1");
		Miss ();
		Run ("wait 1.1");
		Assert.Contains ("progression Fail SameColor:level-3", GameAnalytics.Events);
		Assert.Equal ("LEVEL  1  FAILED", TextOf ("FailText").text);
		Run ("click RestartButton", "wait 0.1");
		// In Unity, Find skips inactive objects, so a null result means the fail panel was hidden
		// by the restart.
		Assert.Null (GameObject.Find ("FailPanel"));
		Assert.NotNull (GameObject.Find ("BattlePanel"));

		Miss ();
		Run ("wait 1.1", "click LevelSelectButton");
		Assert.Equal ("LevelSelect", MadLevel.currentLevelName);
		Run ("click Level1", "wait 0.1");
		Miss ();
		Run ("wait 1.1", "key Escape");
		Assert.Equal ("Home", MadLevel.currentLevelName);
		Run ("wait 0.1", "click PauseButton", "click HomeButton", "click LevelModeButton", "click Level1", "wait 0.1", "click PauseButton", "click HomeButton");
		Assert.Equal ("Home", MadLevel.currentLevelName);
	}

	[Fact]
	public void ShareButtonsSendTheirEvents ()
	{
		StartLevel ("1");
		Miss ();
		Run ("wait 1.1", "click FacebookButton", "click TwitterButton", "click RateButton", "click GameCenterButton");
		// Only events containing "SHARE" are compared, in the order the four buttons were clicked.
		Assert.Equal (new [] { "FACEBOOK", "TWITTER", "RATE", "GAMECENTER" }.Select (s => "design UI-SHARE:NAV-LEVEL:" + s), GameAnalytics.Events.Where (e => e.Contains ("SHARE")));
		Assert.Contains ("open url: ", output.ToString ());
	}
}
