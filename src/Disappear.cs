using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a line prefab: once start is set, the line fades out.
/// </summary>
public class Disappear : MonoBehaviour {

	public bool start;
	public float fadeSeconds = .5f;
	private Image image;

	void Awake () {
		image = GetComponent<Image> ();
	}

	void Update () {
		if (start && image.color.a > 0) {
			Color color = image.color;
			color.a = Mathf.Max (0, color.a - Time.deltaTime / fadeSeconds);
			image.color = color;
		}
	}
}
