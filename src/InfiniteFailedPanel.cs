/*
 * End-of-run panel that shows the score taken from the game logic's bounce text whenever it is
 * enabled, and returns home on Escape.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteFailedPanel : MonoBehaviour {

	public Text levelFailedText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			LevelGameLogicBase.Instance.GoHome();
		}
	}

	void OnEnable () {
		levelFailedText.text = "SCORED  " +LevelGameLogicBase.Instance.bounceCountText.text + " ! ";
	}

	public void PlayButtonJumpSound () {
		SoundManager.Instance.PlayUIPopUp ();
	}

	public void ChangeScore() {

	}
}
