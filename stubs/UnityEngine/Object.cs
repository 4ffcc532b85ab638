// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform). Not Unity: only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o)
		{
			return o is null || o.destroyed;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			var copies = new Dictionary<Object, Object> ();
			var go = CopyTree (original as GameObject, copies);
			foreach (var pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields ((Component)pair.Key, (Component)pair.Value, copies);
				}
			}
			if (Engine.InScene (go)) {
				Engine.Activate (go);
			}
			return go as T;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var copy = Instantiate (original);
			var t = (copy as GameObject).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject CopyTree (GameObject source, Dictionary<Object, Object> copies)
		{
			var go = new GameObject (source.name + "(Clone)", source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.active = source.active;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.angle = source.transform.angle;
			if (source.transform is RectTransform) {
				((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			}
			copies [source] = go;
			copies [source.transform] = go.transform;
			foreach (var c in source.components.Where (c => !(c is Transform))) {
				var copy = (Component)Activator.CreateInstance (c.GetType (), true);
				go.Attach (copy);
				copies [c] = copy;
			}
			foreach (var child in source.transform.children) {
				CopyTree (child.gameObject, copies).transform.SetParent (go.transform, false);
			}
			return go;
		}

		// Copies the script's own fields; references into the copied tree point at the copies.
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> copies)
		{
			for (var t = from.GetType (); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					f.SetValue (to, Map (f.GetValue (from), copies));
				}
			}
		}

		static object Map (object value, Dictionary<Object, Object> copies)
		{
			Object copy;
			if (value is Object && copies.TryGetValue ((Object)value, out copy)) {
				return copy;
			}
			if (value is Array) {
				var array = (Array)((Array)value).Clone ();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue (Map (array.GetValue (i), copies), i);
				}
				return array;
			}
			return value;
		}

		public static void Destroy (Object obj)
		{
			var go = obj as GameObject;
			if (go == null) {
				obj.destroyed = true;
				return;
			}
			go.transform.SetParent (null, false);
			Engine.roots.Remove (go);
			go.DestroyTree ();
		}

		public static void DontDestroyOnLoad (Object target)
		{
			if (target) {
				var go = target as GameObject ?? ((Component)target).gameObject;
				Engine.kept.Add (go);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		public Transform transform;

		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains (typeof(RectTransform)) ? new RectTransform () : new Transform ();
			Attach (transform);
			Engine.roots.Add (this);
			foreach (var type in types.Where (t => t != typeof(RectTransform))) {
				Add (type);
			}
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		Component Add (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			if (c is MonoBehaviour && activeInHierarchy && Engine.InScene (this)) {
				Engine.Wake ((MonoBehaviour)c);
			}
			return c;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)Add (typeof(T));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value) {
				return;
			}
			active = value;
			if (value && Engine.InScene (this)) {
				Engine.Activate (this);
			}
		}

		public static GameObject Find (string name)
		{
			return Engine.ActiveObjects ().FirstOrDefault (go => go.name == name);
		}

		internal void DestroyTree ()
		{
			destroyed = true;
			foreach (var c in components) {
				c.destroyed = true;
			}
			foreach (var child in transform.children) {
				child.gameObject.DestroyTree ();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> ()
		{
			for (var t = transform; t != null; t = t.parent) {
				var c = t.gameObject.GetComponent<T> ();
				if (c != null) {
					return c;
				}
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartRoutine (this, routine, null);
		}

		public void StartCoroutine (string methodName)
		{
			var method = Engine.FindMethod (GetType (), methodName);
			Engine.StartRoutine (this, (IEnumerator)method.Invoke (this, null), methodName);
		}

		public void StopCoroutine (string methodName)
		{
			Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		internal float angle;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentTransform; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		// Keeps the local position and rotation, as SetParent (parent, false) does in Unity.
		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			} else {
				Engine.roots.Remove (gameObject);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			} else if (!gameObject.destroyed) {
				Engine.roots.Add (gameObject);
			}
		}

		float worldAngle { get { return angle + (parent == null ? 0 : parent.worldAngle); } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Euler (0, 0, -parent.worldAngle) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler (0, 0, worldAngle); }
			set { angle = value.eulerAngles.z - (parent == null ? 0 : parent.worldAngle); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		// The stand-in has no anchors: the anchored position is the local position.
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}
}
