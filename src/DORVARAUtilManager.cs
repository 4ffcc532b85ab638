/*
 * Hosts coroutines for the static helpers: a screenshot saved as a PNG file and an asynchronous
 * Resources load, each reporting back through a callback. SharedInstance creates its host object
 * on first use.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class DORVARAUtilManager : MonoBehaviour {
	
	static DORVARAUtilManager instance;
	
	public static DORVARAUtilManager SharedInstance
	{
		get{
			if(instance == null)
			{
				instance = new GameObject("_DORVARAUtilManager").AddComponent<DORVARAUtilManager>();
			}
			return instance;
		}
	}

	public void ScreenTextureToSave(Rect rect, string fullPath, Action<string> saveAction){
		StartCoroutine (ScreenTextureToSaveWithCoroutine(rect, fullPath, saveAction));
	}
	
	public static IEnumerator ScreenTextureToSaveWithCoroutine(Rect rect, string fullPath, Action<string> saveAction){
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		// Pixels are read only after the frame finishes rendering, so the capture holds the
		// completed frame.
		yield return new WaitForEndOfFrame();
		screenShot.ReadPixels(rect, 0, 0);
		screenShot.Apply();
		byte[] bytes = screenShot.EncodeToPNG();
		Destroy(screenShot);
		// The texture is destroyed before the write, and the callback gets the path only once the
		// file is written.
		File.WriteAllBytes(fullPath, bytes);
		if (saveAction != null) {
			saveAction (fullPath);
		}
	}

	public void LoadPrefabFromResourceWithAsync(string name, Action<GameObject> callBack){
		StartCoroutine (IELoadPrefabFromResourceWithAsync (name, callBack));
	}

	public static IEnumerator IELoadPrefabFromResourceWithAsync(string name, Action<GameObject> callBack) {
		ResourceRequest request = Resources.LoadAsync (name);
		yield return request;
		// The callback receives null if nothing loads or the asset is not a GameObject.
		callBack (request.asset as GameObject);
	}
}
