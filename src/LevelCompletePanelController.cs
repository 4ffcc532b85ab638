using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level-complete screen; Escape returns home.
/// </summary>
public class LevelCompletePanelController : MonoBehaviour {

	public Text levelCompleteText;
	// Use this for initialization
	void Start () {
		// Set once in Start with the scene level name.
		levelCompleteText.text = "LEVEL  " + MadLevelManager.MadLevel.currentLevelName + "  COMPLETED";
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
