// Stand-in for DOTween (DG.Tweening): the two tweens the game uses, run on scaled time by a
// coroutine host object that outlives scene loads.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		class TweenHost : MonoBehaviour
		{
		}

		static TweenHost host;

		static void Play (float duration, Action<float> apply)
		{
			if (!host) {
				host = new GameObject ("[DOTween]").AddComponent<TweenHost> ();
				UnityEngine.Object.DontDestroyOnLoad (host);
			}
			host.StartCoroutine (Run (duration, apply));
		}

		static IEnumerator Run (float duration, Action<float> apply)
		{
			for (float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime) {
				apply (elapsed / duration);
				yield return null;
			}
			apply (1);
		}

		// Moves the colour to endValue over the duration, ending exactly on it.
		public static void DOBlendableColor (this SpriteRenderer target, Color endValue, float duration)
		{
			var from = target.color;
			Play (duration, t => target.color = t < 1 ? Color.Lerp (from, endValue, t) : endValue);
		}

		// Shakes the anchored position by the punch, decaying, and ends where it began.
		public static void DOPunchAnchorPos (this RectTransform target, Vector2 punch, float duration, int vibrato, float elasticity, bool snapping)
		{
			var start = target.anchoredPosition;
			Play (duration, t => target.anchoredPosition = start + punch * ((1 - t) * Mathf.Sin (t * vibrato * Mathf.PI)));
		}
	}
}
