using UnityEngine;

public class DontDestroy : MonoBehaviour {

	/// <summary>
	/// Static, so it survives scene loads and blocks a second music copy when this scene is loaded
	/// again.
	/// </summary>
	public static bool IsHaveMusicBk = false;
	private GameObject clone;

	// Use this for initialization
	void Start () {
		if (!IsHaveMusicBk) {
			clone = Instantiate(this.gameObject, transform.position, transform.rotation);
			IsHaveMusicBk = true;
			clone.GetComponent<AudioSource> ().Play ();
			// Only the instance that made the copy keeps it; on any other, clone is null.
			DontDestroyOnLoad(clone);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
