using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level-fail screen; Escape returns home.
/// </summary>
public class LevelFailPanelController : MonoBehaviour {

	public Text levelFailedText;
	// Use this for initialization
	void Start () {
		// Set once in Start with the scene level name.
		levelFailedText.text = "LEVEL  " + MadLevelManager.MadLevel.currentLevelName + "  FAILED";
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			LevelGameLogicBase.Instance.GoHome();
		}
	}

	public void PlayButtonJumpSound () {
		SoundManager.Instance.PlayUIPopUp ();
	}
}
