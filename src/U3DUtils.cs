using UnityEngine;

public class U3DUtils {

	public static void RemoveAllChildObjects(GameObject parent) {
		for (int i = parent.transform.childCount - 1; i >= 0; i--) {
			Object.Destroy (parent.transform.GetChild (i).gameObject);
		}
	}

	public static GameObject CreateGameObjectFromPrefab(GameObject prefab) {
		return Object.Instantiate (prefab);
	}
}
