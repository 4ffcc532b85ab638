// The scenes, built in code with the game's own classes, as Unity's scene files would hold them.
// Art is blank: clips and line prefabs are placeholders.
using System;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	static readonly Color[] palette = {
		new Color (196 / 255f, 62 / 255f, 25 / 255f), new Color (50 / 255f, 78 / 255f, 92 / 255f),
		new Color (1, 212 / 255f, 0), new Color (114 / 255f, 200 / 255f, 251 / 255f),
		new Color (167 / 255f, 100 / 255f, 242 / 255f), new Color (85 / 255f, 194 / 255f, 137 / 255f),
		new Color (227 / 255f, 146 / 255f, 90 / 255f)
	};

	static Polygon polygon;
	static Ball ball;

	public static void Register ()
	{
		Engine.RegisterScene ("Home", Home);
		Engine.RegisterScene ("LevelSelect", LevelSelect);
		Engine.RegisterScene ("Level", Level);
	}

	static GameObject Make (string name, Transform parent, params Type[] types)
	{
		var go = new GameObject (name, new[] { typeof(RectTransform) }.Concat (types).ToArray ());
		go.transform.SetParent (parent, false);
		return go;
	}

	static GameObject Panel (string name, Transform parent, bool active)
	{
		var panel = Make (name, parent, typeof(Image));
		panel.SetActive (active);
		return panel;
	}

	static Text Label (string name, Transform parent, string text)
	{
		var label = Make (name, parent, typeof(Text)).GetComponent<Text> ();
		label.text = text;
		label.fontSize = 60;
		label.alignment = TextAnchor.MiddleCenter;
		return label;
	}

	static GameObject Button (string name, Transform parent, params UnityAction[] calls)
	{
		var button = Make (name, parent, typeof(Image), typeof(Button)).GetComponent<Button> ();
		foreach (var call in calls) {
			button.onClick.AddListener (call);
		}
		return button.gameObject;
	}

	static Transform Canvas ()
	{
		new GameObject ("Main Camera", typeof(Camera)).transform.position = new Vector3 (0, 0, -10);
		return new GameObject ("Canvas", typeof(RectTransform), typeof(CanvasScaler)).transform;
	}

	// Camera, canvas, polygon, floor, ball and sounds: what Home and Level share.
	static Transform World (bool guide)
	{
		var canvas = Canvas ();
		polygon = Make ("Polygon", canvas, typeof(Polygon)).GetComponent<Polygon> ();
		polygon.linePrefab = Engine.Prefab (new GameObject ("Line", typeof(RectTransform), typeof(Image), typeof(Disappear)));
		polygon.maskLinePrefab = Engine.Prefab (new GameObject ("MaskLine", typeof(RectTransform), typeof(Image), typeof(Disappear)));
		polygon.maskColor = new Color (.15f, .15f, .15f);
		polygon.configColors = palette;
		polygon.bounceEdge = new GameObject ("Floor", typeof(EdgeCollider2D), typeof(BounceCollider)).GetComponent<EdgeCollider2D> ();
		if (guide) {
			polygon.guidePanel = Panel ("GuidePanel", canvas, false);
			polygon.guideLeft = Label ("GuideLeft", polygon.guidePanel.transform, "TAP LEFT").gameObject;
			polygon.guideRight = Label ("GuideRight", polygon.guidePanel.transform, "TAP RIGHT").gameObject;
		}
		ball = new GameObject ("Ball", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Ball)).GetComponent<Ball> ();
		ball.transform.position = new Vector3 (0, .83f, -.2f);
		ball.GetComponent<Rigidbody2D> ().mass = 3;
		ball.GetComponent<CircleCollider2D> ().radius = .25f;
		ball.ps = new GameObject ("Particles", typeof(ParticleSystem)).GetComponent<ParticleSystem> ();
		var sound = new GameObject ("SoundManager", typeof(AudioSource), typeof(SoundManager)).GetComponent<SoundManager> ();
		sound.audioSource = sound.GetComponent<AudioSource> ();
		sound.uiPopUpClip = new AudioClip ("pop");
		sound.successClip = new AudioClip ("success");
		return canvas;
	}

	static void Battle (LevelGameLogicBase logic, Transform canvas)
	{
		logic.battlePanel = Panel ("BattlePanel", canvas, true);
		logic.bounceCountText = Label ("CountText", logic.battlePanel.transform, "0");
		Button ("PauseButton", logic.battlePanel.transform, logic.OnPause);
		Button ("TapArea", logic.battlePanel.transform, polygon.OnTap);
	}

	static void Home ()
	{
		var canvas = World (true);
		var logic = new GameObject ("GameLogic", typeof(GameLogicModel)).GetComponent<GameLogicModel> ();
		logic.gameModel = GameModel.DifferentColor;
		logic.homePanel = Panel ("HomePanel", canvas, false);
		var logo = Label ("Logo", logic.homePanel.transform, "BOUNCE");
		logo.gameObject.AddComponent<LogoColorChange> ();
		logo.gameObject.AddComponent<LetterSpacing> ().spacing = 20;
		Button ("PlayButton", logic.homePanel.transform, logic.ReStartGame);
		Button ("LevelModeButton", logic.homePanel.transform, logic.GoToLevelMode);
		Battle (logic, canvas);
		logic.resumePanel = Panel ("ResumePanel", canvas, false);
		var resume = logic.resumePanel.AddComponent<ResumePanelController> ();
		resume.resumeButton = Button ("ResumeButton", resume.transform, ball.Resume, logic.UIToBattle).GetComponent<Image> ();
		resume.homeButton = Button ("HomeButton", resume.transform, logic.UIToHome).GetComponent<Image> ();
		logic.restartPanel = Panel ("RestartPanel", canvas, false);
		var failed = logic.restartPanel.AddComponent<InfiniteFailedPanel> ();
		failed.levelFailedText = Label ("ScoreText", failed.transform, "");
		Button ("RestartButton", failed.transform, failed.PlayButtonJumpSound, logic.ReStartGame);
		Button ("RestartHomeButton", failed.transform, failed.PlayButtonJumpSound, logic.UIToHome);
		Button ("RestartLevelModeButton", failed.transform, failed.PlayButtonJumpSound, logic.GoToLevelMode);
		new GameObject ("Music", typeof(AudioSource), typeof(DontDestroy)).GetComponent<AudioSource> ().clip = new AudioClip ("music");
	}

	static void LevelSelect ()
	{
		var canvas = Canvas ();
		var manager = new GameObject ("LevelManager", typeof(LevelManager)).GetComponent<LevelManager> ();
		manager.homeSprite = Make ("HomeSprite", canvas, typeof(MadSprite)).GetComponent<MadSprite> ();
		var load = new GameObject ("LoadController", typeof(LoadController)).GetComponent<LoadController> ();
		Button ("PlayButton", canvas, load.LoadLevelScene);
		foreach (var level in MadLevel.GetAllLevelNames (MadLevel.Type.Level)) {
			Button ("Level" + level, canvas, () => MadLevel.LoadLevelByName (level));
		}
	}

	static void Level ()
	{
		var canvas = World (false);
		var logic = new GameObject ("LevelLogic", typeof(LevelGameLogicModel)).GetComponent<LevelGameLogicModel> ();
		var ui = new GameObject ("LevelSceneUILogin", typeof(LevelSceneUILogin)).GetComponent<LevelSceneUILogin> ();
		Battle (logic, canvas);
		logic.resumePanel = Panel ("ResumePanel", canvas, false);
		Button ("ResumeButton", logic.resumePanel.transform, ball.Resume, logic.UIToBattle);
		Button ("RestartButton", logic.resumePanel.transform, logic.GoToRestart);
		Button ("LevelSelectButton", logic.resumePanel.transform, logic.GoToLevelSelect);
		Button ("HomeButton", logic.resumePanel.transform, ui.GoHome);
		logic.levelCompletedPanel = Panel ("CompletePanel", canvas, false);
		var complete = logic.levelCompletedPanel.AddComponent<LevelCompletePanelController> ();
		complete.levelCompleteText = Label ("CompleteText", complete.transform, "");
		Button ("NextButton", complete.transform, complete.PlayButtonJumpSound, logic.GoToNextLevel);
		Results (logic, complete.transform, complete.PlayButtonJumpSound);
		logic.levelFailedPanel = Panel ("FailPanel", canvas, false);
		var failed = logic.levelFailedPanel.AddComponent<LevelFailPanelController> ();
		failed.levelFailedText = Label ("FailText", failed.transform, "");
		Results (logic, failed.transform, failed.PlayButtonJumpSound);
	}

	// The buttons the complete and failed panels share.
	static void Results (LevelGameLogicModel logic, Transform panel, UnityAction sound)
	{
		Button ("RestartButton", panel, sound, logic.GoToRestart);
		Button ("LevelSelectButton", panel, sound, logic.GoToLevelSelect);
		Button ("FacebookButton", panel, sound, logic.FacebookShare);
		Button ("TwitterButton", panel, sound, logic.TwitterShare);
		Button ("RateButton", panel, sound, logic.RateApp);
		Button ("GameCenterButton", panel, sound, logic.GameCenter);
	}
}
