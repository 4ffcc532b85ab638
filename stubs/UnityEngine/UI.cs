// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): graphics
// with a colour, a Text whose mesh is one quad of 6 vertices per character (the newline too) at a
// fixed advance, rebuilt at the end of a frame and handed to the mesh effects; buttons that the start
// wires and presses.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			listeners.Add (call);
		}

		public void Invoke ()
		{
			foreach (var call in listeners) {
				call ();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive ()
		{
			return isActiveAndEnabled;
		}
	}
}

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		/// <summary>
		/// Defaults to 1080 by 1920; Unity's CanvasScaler defaults to 800 by 600.
		/// </summary>
		public Vector2 referenceResolution = new Vector2 (1080, 1920);
	}

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		public void SetVerticesDirty ()
		{
			Engine.dirty.Add (this);
		}

		protected virtual void OnEnable ()
		{
			SetVerticesDirty ();
		}
	}

	public class Image : Graphic
	{
	}

	public class Text : Graphic
	{
		string value = "";
		public int fontSize = 14;
		public TextAnchor alignment;
		List<UIVertex> mesh = new List<UIVertex> ();

		public string text {
			get { return value; }
			set {
				this.value = value;
				SetVerticesDirty ();
			}
		}

		internal void Rebuild ()
		{
			var verts = new List<UIVertex> ();
			// Starts every line at x 0 whatever the alignment field says; Unity's text generator
			// positions each line by its alignment.
			float advance = fontSize / 2f, x = 0, y = 0;
			foreach (var c in value) {
				var quad = new[] { new Vector3 (x, y, 0), new Vector3 (x + advance, y, 0), new Vector3 (x + advance, y + fontSize, 0), new Vector3 (x, y + fontSize, 0) };
				foreach (int corner in new[] { 0, 1, 2, 2, 3, 0 }) {
					verts.Add (new UIVertex { position = quad [corner] });
				}
				x += advance;
				if (c == '\n') {
					x = 0;
					y -= fontSize;
				}
			}
			var helper = new VertexHelper (verts);
			foreach (var effect in gameObject.components.OfType<BaseMeshEffect> ().Where (e => e.enabled)) {
				effect.ModifyMesh (helper);
			}
			mesh = helper.verts;
		}

		internal IEnumerable<float> GlyphX ()
		{
			return Enumerable.Range (0, mesh.Count / 6).Select (i => mesh [i * 6].position.x);
		}
	}

	public class Button : UIBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public Graphic graphic { get { return GetComponent<Graphic> (); } }

		public abstract void ModifyMesh (VertexHelper vh);
	}

	public struct UIVertex
	{
		public Vector3 position;
	}

	public class VertexHelper
	{
		internal List<UIVertex> verts;

		internal VertexHelper (List<UIVertex> verts)
		{
			this.verts = verts;
		}

		public void GetUIVertexStream (List<UIVertex> stream)
		{
			stream.AddRange (verts);
		}

		public void Clear ()
		{
			verts = new List<UIVertex> ();
		}

		public void AddUIVertexTriangleStream (List<UIVertex> stream)
		{
			verts.AddRange (stream);
		}
	}
}
