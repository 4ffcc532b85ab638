/*
 * Runs one level: it reads the level settings from MadLevel arguments, builds the polygon and ball
 * through RestartGame, and counts bounces until the tap target is reached. It then runs either the
 * completion or the death sequence before switching UI panels. The level settings, panels and
 * bounce counter are inherited from LevelGameLogicBase. The class reacts to the inherited die,
 * bounce and pause events, and every UI and navigation action is logged to analytics.
 */
using System.Collections;
using UnityEngine;
using MadLevelManager;
using DG.Tweening;

//负责管理游戏流程
public class LevelGameLogicModel : LevelGameLogicBase
{
    public LevelGameLogicModel ()
    {
    }

    protected override void AwakeInit ()
    {
        // MadLevel.arguments holds four underscore-separated integers, e.g. "5_0_2_20" gives level
        // 5, SameColor, 2 colors and 20 taps; any other part count keeps the inherited values, and
        // a non-numeric part makes int.Parse throw.
        string arg = MadLevel.arguments;

        //对应不同的level
        if (arg != null) {
            var args = arg.Split ('_');
            Debug.Log (args.Length);
            if (args.Length == 4) {
                level = int.Parse (args [0]);
                // Only 0 selects SameColor; every other number selects DifferentColor.
                gameModel = int.Parse (args [1]) == 0 ? GameModel.SameColor : GameModel.DifferentColor;
                colorCount = int.Parse (args [2]);
                nextLevelTapTotal = int.Parse (args [3]);
            }
        }

        // A death starts CoDie, each bounce updates the count and a pause opens the resume panel.
        OnGameDie += new DieDelegate (OnDie);
        OnBallBounce += new BounceDelegate (OnBounce);
        OnGamePause += new PauseDelegate (UIToPause);

    }

    void Start ()
    {
        // RestartGame sets sides and colors from the parsed arguments, redraws the polygon and
        // resets the ball and the counter text.
        RestartGame ();
        //处理逻辑
        AnalyticsManager.Instance.LogLevelProcessStart (gameModel.ToString (), "level-" + level);
    }

    void Update ()
    {
    }

    void OnBounce (int bounceCount)
    {
        // The pre-increment counts this bounce before comparing, and the equality test fires
        // LevelComplete once, on exactly the nextLevelTapTotal-th bounce: with a target of 20,
        // bounce 20 completes the level.
        if (++currentLevelbounceCount == nextLevelTapTotal) {
            LevelComplete ();
        }
        // Shows nextLevelTapTotal minus the count the event supplies, e.g. 20 - 7 = 13.
        bounceCountText.text = string.Empty + (nextLevelTapTotal - bounceCount);
    }

    public void LevelComplete ()
    {
        // Stopping by name first means a repeated call restarts the sequence instead of running
        // two copies that would save and report twice.
        StopCoroutine ("CoLevelComplete");
        StartCoroutine ("CoLevelComplete");
    }

    void OnApplicationPause (bool pauseStatus)
    {
        // pauseStatus is not read, so this runs on both pausing and resuming; it acts only while
        // the battle panel is showing.
        if (battlePanel.activeInHierarchy) {
            Ball.ShareInstance.Pause ();
            UIToPause ();
        }
    }

    IEnumerator CoLevelComplete ()
    {
        // Progress is saved before any waiting: the current level is marked completed, the next
        // one unlocked and the profile written.
        MadLevelProfile.SetCompleted (MadLevel.currentLevelName, true);
        MadLevelProfile.SetLocked (MadLevel.GetNextLevelName (), false);
        MadLevelProfile.Save ();

        ReportPrgress ();
        AnalyticsManager.Instance.LogLevelProcessComplete (gameModel.ToString (), "level-" + level);
        SoundManager.Instance.PlaySuccess ();

        // After 0.1 s the ball is paused and the polygon's drawn lines are removed.
        yield return new WaitForSeconds (0.1f);
        Ball.ShareInstance.Pause ();
        Polygon.Instance.ResetParent ();

        Debug.Log ("播放过关动画");
        yield return new WaitForSeconds (1f);

        UIToLevelCompleted ();
    }

    public void OnDie ()
    {
        StopCoroutine ("CoDie");
        StartCoroutine ("CoDie");
    }

    IEnumerator CoDie ()
    {
        // Shakes the battle panel by up to 60 units for one second; the one-second wait below lets
        // the shake finish before the failed panel appears.
        battlePanel.GetComponent<RectTransform> ().DOPunchAnchorPos (new Vector2 (60, 60), 1f, 40, 1f, false);

        yield return new WaitForSeconds (1f);

        Ball.ShareInstance.Pause ();
        Polygon.Instance.ResetParent ();
        AnalyticsManager.Instance.LogLevelProcessFailed (gameModel.ToString (), "level-" + level);
        UIToLevelFailed ();
    }


    public void RestartGame ()
    {
        // SetLevelData must come first because Polygon.Restart draws from the sides and colors it
        // assigns.
        SetLevelData ();
        Polygon.Instance.Restart ();
        Ball.ShareInstance.Restart ();
        bounceCountText.text = string.Empty + (nextLevelTapTotal);
    }

    public void UIToHome ()
    {
        // homePanel and restartPanel are optional and checked before use; the other panels must be
        // assigned.
        if (homePanel) {
            homePanel.SetActive (true);
        }
        battlePanel.SetActive (false);
        resumePanel.SetActive (false);
        if (restartPanel) {
            restartPanel.SetActive (false);
        }

        AnalyticsManager.Instance.LogLevelUIClick ("HOME");

    }

    public void UIToBattle ()
    {
        if (homePanel) {
            homePanel.SetActive (false);
        }

        Debug.Log (nextLevelTapTotal);
        battlePanel.SetActive (true);

        resumePanel.SetActive (false);
        if (restartPanel) {
            restartPanel.SetActive (false);
        }
        levelCompletedPanel.SetActive (false);
        levelFailedPanel.SetActive (false);

        AnalyticsManager.Instance.LogLevelUIClick ("BATTLE");
    }

    public void UIToPause ()
    {
        if(homePanel){
            homePanel.SetActive(false);
        }

        // Unlike the other UI methods this leaves battlePanel active, so the resume panel appears
        // over the game.
        resumePanel.SetActive (true);
        resumePanel.GetComponent<RectTransform> ().DOPunchAnchorPos (new Vector2 (50, 50), 0.3f, 40, 1f, false);

        if(restartPanel){
            restartPanel.SetActive(false);
        }
        levelCompletedPanel.SetActive (false);
        levelFailedPanel.SetActive (false);

        AnalyticsManager.Instance.LogLevelUIClick ("PAUSE");
    }

    public void UIToLevelCompleted ()
    {
        if (homePanel) {
            homePanel.SetActive (false);
        }
        battlePanel.SetActive (false);
        resumePanel.SetActive (false);
        if (restartPanel) {
            restartPanel.SetActive (false);
        }
        levelCompletedPanel.SetActive (true);
        levelFailedPanel.SetActive (false);

        levelCompletedPanel.GetComponent<RectTransform> ().DOPunchAnchorPos (new Vector2 (30, 30), 0.5f, 20, 1f, false);
    }

    public void UIToLevelFailed ()
    {
        if (homePanel) {
            homePanel.SetActive (false);
        }
        battlePanel.SetActive (false);
        resumePanel.SetActive (false);
        if (restartPanel) {
            restartPanel.SetActive (false);
        }
        levelCompletedPanel.SetActive (false);
        levelFailedPanel.SetActive (true);

        levelFailedPanel.GetComponent<RectTransform> ().DOPunchAnchorPos (new Vector2 (30, 30), 0.5f, 20, 1f, false);
    }

    void SetLevelData ()
    {
        currentLevelbounceCount = 0;

        if (gameModel == GameModel.DifferentColor) {
            Polygon.Instance.sides = level;
            Polygon.Instance.colors = Polygon.Instance.configColors;
        } else {
            Polygon.Instance.sides = level;
            // SameColor builds one color per side, cycling through the first colorCount config
            // colors: level 5 with colorCount 2 gives indices 0, 1, 0, 1, 0.
            Polygon.Instance.colors = new Color[Polygon.Instance.sides];
            for (int i = 0; i < Polygon.Instance.sides; i++) {
                Polygon.Instance.colors [i] = Polygon.Instance.configColors [i % colorCount];
            }
        }

    }
    void ReportPrgress ()
    {
        // Dividing by a float avoids integer division. Level 5 reports 0.5, 0.33, 0.25, 0.2 and
        // 0.17, and values above 1 are not clamped.
        SocialManager.ShareInstance.ReportAchievement ("ACHIEVEMENT_ID_1", level / 10f);
        SocialManager.ShareInstance.ReportAchievement ("ACHIEVEMENT_ID_2", level / 15f);
        SocialManager.ShareInstance.ReportAchievement ("ACHIEVEMENT_ID_3", level / 20f);
        SocialManager.ShareInstance.ReportAchievement ("ACHIEVEMENT_ID_4", level / 25f);
        SocialManager.ShareInstance.ReportAchievement ("ACHIEVEMENT_ID_5", level / 30f);
    }

    public void GoToNextLevel ()
    {
        AnalyticsManager.Instance.LogLevelUIClick ("NEXT");
        // After the last level-type entry the player goes to the LevelSelect scene instead.
        if (MadLevel.HasNext (MadLevel.Type.Level)) {
            MadLevel.LoadNext (MadLevel.Type.Level);
        } else {
            MadLevel.LoadLevelByName ("LevelSelect");
        }
    }

    public void GoToRestart ()
    {
        AnalyticsManager.Instance.LogLevelUIClick ("RESTART");
        MadLevel.ReloadCurrent ();
    }

    public void GoToLevelSelect ()
    {
        AnalyticsManager.Instance.LogLevelUIClick ("HOME");
        MadLevel.LoadLevelByName ("LevelSelect");
    }


    /// <summary>
    /// FacebookShare, TwitterShare and GameCenter only log the click to analytics and the console.
    /// </summary>
    public void FacebookShare ()
    {
        AnalyticsManager.Instance.LogLevelShareClick ("FACEBOOK");
        Debug.Log ("FacebookShare");
    }

    public void TwitterShare ()
    {
        AnalyticsManager.Instance.LogLevelShareClick ("TWITTER");
        Debug.Log ("TwitterShare");
    }

    public void RateApp ()
    {
        AnalyticsManager.Instance.LogLevelShareClick ("RATE");
        Debug.Log ("RateApp");
        Application.OpenURL ("");
    }

    public void GameCenter ()
    {
        AnalyticsManager.Instance.LogLevelShareClick ("GAMECENTER");
        Debug.Log ("GameCenter");
    }
}
