/*
 * Creates a UI Image from a prefab and stretches, places and rotates it so it forms a line between
 * two world points inside a canvas content area.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawLines{

	public static  Image Draw(  GameObject lineImagePrefab, RectTransform contentRectTranfrom, Vector3 startPoint, Vector3 endPoint, float height, Color color, float tranlateDistance = 0){
		Image line = U3DUtils.CreateGameObjectFromPrefab (lineImagePrefab).GetComponent<Image> ();
		line.transform.SetParent(contentRectTranfrom, false);

		// Converts world distance to canvas units at 100 pixels per unit. With orthographic size 5
		// the view spans 1000 pixels, and a reference height of 1920 gives a ratio of 1.92.
		float pixelRange = Camera.main.orthographicSize * 2 * 100;
		float pixelRatio = contentRectTranfrom.GetComponentInParent<CanvasScaler> ().referenceResolution.y / pixelRange;

		float tileWidth = Vector3.Distance (startPoint, endPoint) * 100 * pixelRatio;
		line.rectTransform.sizeDelta = new Vector2 (tileWidth, height);

		Vector3 middle = new Vector3 ((startPoint.x + endPoint.x) / 2, (startPoint.y + endPoint.y) / 2, 0);
		line.transform.position = middle;

		line.color = color;

		Vector3 direction = (startPoint - endPoint).normalized;
		// Turns the image to the line's angle; measuring from end to start still lies on the same
		// axis.
		line.rectTransform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg));

		if (tranlateDistance != 0) {
			line.transform.Translate (Vector3.right * tranlateDistance);
		}
		return line;
	}
}
