/*
 * Runs the endless mode on top of LevelGameLogicBase, subscribing to its bounce, death and pause
 * events and switching the battle, pause and restart panels. Bounces count toward the next level;
 * each level adds a polygon side and refills its colors from the configured list or a repeated
 * random subset. On death it waits a second, pauses the Ball, stores the total bounce count as the
 * level score and reports that stored score.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GameLogicModel : LevelGameLogicBase {

	private int bounceCount;
	// Use this for initialization
	void Start () {
		OnBallBounce += OnBounce;
		OnGameDie += OnDie;
		OnGamePause += UIToPause;
		// Defers the restart by one frame, so it runs after the first frame's Start calls rather
		// than inside this one.
		StartCoroutine (InitStartGame());
	}
	IEnumerator InitStartGame() {
		yield return 0;
		ReStartGame ();
	}

	public void ReStartGame() {
		UIToBattle ();
		level = 1;
		totalBounceCount = 0;
		SetLevelData();
		Polygon.Instance.Restart ();
		Ball.ShareInstance.Restart ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	// using info
	void OnBounce(int bounceCount) {
		totalBounceCount ++;
		// SetLevelData resets currentLevelbounceCount, so with nextLevelTapTotal 5 every fifth
		// bounce in a level adds a level and a side.
		if (++currentLevelbounceCount == nextLevelTapTotal) {
			level ++;
			SetLevelData ();
			Polygon.Instance.DrawUpgradePolygon ();
		}
		bounceCountText.text = string.Empty + bounceCount;
	}

	public void OnDie() {
		// Stopping first keeps a single death sequence running if Die fires twice. The string form
		// is needed because only coroutines started by name can be stopped by name.
		StopCoroutine ("CoGameDie");
		StartCoroutine ("CoGameDie");
	}

	IEnumerator CoGameDie() {
		battlePanel.GetComponent<RectTransform> ().DOPunchAnchorPos (new Vector2 (60, 60), 1f, 40, 1f, false);
		yield return new WaitForSeconds (1f);
		AnalyticsManager.Instance.LogInfinityDieAtEdgeCount (totalBounceCount);
		Ball.ShareInstance.Pause ();
		Polygon.Instance.ResetParent ();
		// The score is written to the level profile first, and ReportScore reads it back from
		// there.
		MadLevelManager.MadLevelProfile.SetLevelInteger (MadLevelManager.MadLevel.currentLevelName, "score", totalBounceCount);
		ReportScore ();
		// Here SetLevelData only resets the level bounce count and rebuilds colors; level goes
		// back to 1 in ReStartGame.
		SetLevelData ();
		UIToRestart ();
	}

	void ReportScore () {
		int score = MadLevelManager.MadLevelProfile.GetLevelInteger (MadLevelManager.MadLevel.currentLevelName, "score");
		SocialManager.ShareInstance.ReportScore ("YOUR_LEADERBOARD_ID", score);
	}

	void OnApplicationPause(bool pauseStatus) {
		// Pauses only while the battle panel is active, so the home and restart screens are left
		// alone.
		if (battlePanel.activeInHierarchy) {
			Ball.ShareInstance.Pause ();
			UIToPause ();
		}
	}

	#region UI
	public void UIToHome() {
		if (homePanel) {
			homePanel.SetActive (true);
		}
		battlePanel.SetActive (false);
		resumePanel.SetActive (false);
		restartPanel.SetActive (false);

		AnalyticsManager.Instance.LogInfinityUIClick ("HOME");
	}

	public void UIToBattle() {
		if (homePanel) {
			homePanel.SetActive (false);
		}
		battlePanel.SetActive (true);
		resumePanel.SetActive (false);
		restartPanel.SetActive (false);
		AnalyticsManager.Instance.LogInfinityUIClick ("BATTLE");
	}

	public void UIToRestart() {
		if (homePanel) {
			homePanel.SetActive (false);
		}
		battlePanel.SetActive (false);
		resumePanel.SetActive (false);
		restartPanel.SetActive (true);
		restartPanel.GetComponent<RectTransform> ().DOPunchAnchorPos (new Vector2 (50, 50), .3f, 40, 1f, false);
		AnalyticsManager.Instance.LogInfinityUIClick ("RESTART");
	}

	public void UIToPause() {
		if (homePanel) {
			homePanel.SetActive (false);
		}
		resumePanel.SetActive (true);
		resumePanel.GetComponent<RectTransform> ().DOPunchAnchorPos (new Vector2 (50, 50), .3f, 40, 1f, false);
		restartPanel.SetActive (false);
		AnalyticsManager.Instance.LogInfinityUIClick ("PAUSE");
	}

	public void GoToLevelMode() {
		// go to level mode
		AnalyticsManager.Instance.LogInfinityUIClick ("GOTO_LEVELMODE");
		MadLevelManager.MadLevel.LoadLevelByName ("LevelSelect");
	}
	#endregion

	public void OnTap() {
	}

	private void SetLevelData() {

		currentLevelbounceCount = 0;
		if (gameModel == GameModel.RandomColor) {
			// Sides are level + 2, so level 1 is a triangle.
			Polygon.Instance.sides = level + 2;
			Polygon.Instance.colors = Polygon.Instance.configColors;
		} else {
			Polygon.Instance.sides = level + 2;
			// Integer Random.Range excludes its upper bound, so 2 to sides colors are drawn. Later
			// sides repeat them in order, so 5 sides with 2 colors give A B A B A.
			colorCount = Random.Range (2, Polygon.Instance.sides + 1);
			Polygon.Instance.colors = new Color[Polygon.Instance.sides];
			for (var i = 0; i < colorCount; i++) {
				Polygon.Instance.colors [i] = Polygon.Instance.configColors [Random.Range (0, Polygon.Instance.configColors.Length)];
			}
			for (var j = colorCount; j < Polygon.Instance.sides; j ++) {
				Polygon.Instance.colors [j] = Polygon.Instance.colors [j % colorCount];
			}
		}
	}

}
