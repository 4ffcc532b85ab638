using UnityEngine;

/// <summary>
/// Only logs trigger contacts.
/// </summary>
public class BounceCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		Debug.Log ("triggered...." + "====" + other.name);
	}
}
