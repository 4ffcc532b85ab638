// Stand-in for Unity's value types and small static classes (Vector2, Vector3, Quaternion for z
// rotations, Color, Rect, Mathf, Random, Time, Input, Screen), its enums and its attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }

		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	// Rotations about z only: the game is flat.
	public struct Quaternion
	{
		float degrees;

		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { degrees = z }; }

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles { get { return new Vector3 (0, 0, ((degrees % 360) + 360) % 360); } }

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			double r = q.degrees * Math.PI / 180;
			return new Vector3 ((float)(v.x * Math.Cos (r) - v.y * Math.Sin (r)), (float)(v.x * Math.Sin (r) + v.y * Math.Cos (r)), v.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1); } }

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		/// <summary>
		/// Compares components exactly; Unity treats colours within a tiny tolerance as equal.
		/// </summary>
		public static bool operator == (Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }

		public static bool operator != (Color x, Color y) { return !(x == y); }

		public override bool Equals (object o) { return o is Color && (Color)o == this; }

		public override int GetHashCode () { return (r, g, b, a).GetHashCode (); }

		public override string ToString ()
		{
			// Gives hex such as #FFFFFF for white, with an alpha pair only when alpha is below 1;
			// Unity prints RGBA with decimal components.
			return string.Format ("#{0:X2}{1:X2}{2:X2}{3}", (int)Math.Round (r * 255), (int)Math.Round (g * 255), (int)Math.Round (b * 255), a < 1 ? ((int)Math.Round (a * 255)).ToString ("X2") : "");
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f / PI;

		public static int Min (int a, int b) { return Math.Min (a, b); }

		public static float Max (float a, float b) { return Math.Max (a, b); }

		public static int Abs (int value) { return Math.Abs (value); }

		public static float Clamp01 (float value) { return Math.Max (0, Math.Min (1, value)); }

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }

		public static float Sin (float f) { return (float)Math.Sin (f); }

		public static float Cos (float f) { return (float)Math.Cos (f); }

		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed) { random = new System.Random (seed); }

		// The maximum is excluded.
		public static int Range (int min, int max) { return min < max ? random.Next (min, max) : min; }

		public static float value { get { return (float)random.NextDouble (); } }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A plain writable field, 0 until assigned; Unity's deltaTime is a read-only property that
		/// the engine updates.
		/// </summary>
		public static float deltaTime;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		public static Vector3 mousePosition;

		// True for the one frame that Press runs.
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		public static void Press (KeyCode key)
		{
			keys.Add (key);
			Engine.Frame ();
		}
	}

	// A phone.
	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920; Unity reports the real screen's size.
		/// </summary>
		public static int width { get { return 1080; } }

		public static int height { get { return 1920; } }

		// 0 where a device does not report it; tests set it.
		public static float dpi = 440;
	}

	/// <summary>
	/// These enums hold only a few of Unity's members.
	/// </summary>
	public enum KeyCode { None, Escape }

	public enum ForceMode2D { Force, Impulse }

	public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public enum TextureFormat { RGB24 }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName, int order)
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
