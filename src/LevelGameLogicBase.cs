/*
 * Shared base for the game logic. Awake makes the newest instance the static Instance, and pause,
 * death and bounce reach subscribers through events raised only when a handler is attached. It
 * also holds the level counters and panel references that subclasses drive, and loads the home or
 * level-select scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelGameLogicBase : MonoBehaviour {

	static LevelGameLogicBase _instance;

	public delegate void PauseDelegate();
	public event PauseDelegate OnGamePause;

	public delegate void DieDelegate();
	public event DieDelegate OnGameDie;

	public delegate void BounceDelegate(int bounceCount);
	public event BounceDelegate OnBallBounce;

	public GameModel gameModel;
	public int level = 1;
	public int currentLevelbounceCount;
	public int nextLevelTapTotal = 5;
	public int totalBounceCount;
	public int colorCount = 2;

	public GameObject homePanel;
	public GameObject battlePanel;
	public Text bounceCountText;
	public GameObject resumePanel;
	public GameObject restartPanel; 
	public GameObject levelCompletedPanel;
	public GameObject levelFailedPanel;

	public static LevelGameLogicBase Instance {
		get {
			return _instance;
		}
	}


	void Awake () {
		_instance = this;
		AwakeInit ();
	}

	/// <summary>
	/// Subclasses put setup here, since Awake is private and already sets Instance before calling
	/// it.
	/// </summary>
	protected virtual void AwakeInit() {
	}

	// Pause the game
	public void OnPause() {
		if (OnGamePause != null) {
			OnGamePause ();
		}
	}

	void OnApplicationPause() {
		OnPause ();
	}

	// die the game
	public void Die() {
		if (OnGameDie != null) {
			OnGameDie();
		}
	}

	// ball bounce information
	public void OnGameBallBounce(int bounceCount) {
		if (OnBallBounce != null) {
			OnBallBounce(bounceCount);
		}
	}

	public void GoHome() {
		MadLevelManager.MadLevel.LoadLevelByName("Home");
	}

	public void GoLevelSelect() {
		MadLevelManager.MadLevel.LoadLevelByName ("LevelSelect");
	}
}
