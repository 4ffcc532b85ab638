using UnityEngine;

public class SoundManager : MonoBehaviour {

	static SoundManager instance;

	public static SoundManager Instance {
		get {
			return instance;
		}
	}

	public AudioSource audioSource;
	public AudioClip uiPopUpClip;
	public AudioClip successClip;

	void Awake () {
		instance = this;
	}

	public void PlayUIPopUp () {
		audioSource.PlayOneShot (uiPopUpClip);
	}

	public void PlaySuccess () {
		audioSource.PlayOneShot (successClip);
	}
}
