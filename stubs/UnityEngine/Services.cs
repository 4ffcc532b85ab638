// Stand-in for Unity's components and services that the game calls: camera, 2D physics, sprites,
// audio and particles (devices: they print), Debug, Application, PlayerPrefs (a file), Java calls
// (handed to the C# class of that name), Social (the platform's leaderboards: prints and keeps),
// Texture2D (a real, blank PNG, since no renderer draws), Resources and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			// This stub takes the Camera of the first active object that has one; Unity's
			// Camera.main is the first enabled camera tagged MainCamera.
			get { return Engine.ActiveObjects ().Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			// This stub assumes an orthographic camera with no rotation and returns the input z;
			// Unity also handles perspective and rotated cameras.
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			var c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width - .5f) * width, c.y + (p.y / Screen.height - .5f) * height, p.z);
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0, -9.81f);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float mass = 1;
		public float gravityScale = 1;

		public void AddForce (Vector2 force, ForceMode2D mode)
		{
			// Changes velocity at once, with a Force scaled by Time.deltaTime; Unity applies
			// forces during its next physics step.
			velocity += force * (mode == ForceMode2D.Impulse ? 1 / mass : Time.deltaTime / mass);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = .5f;
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		internal bool Touches (CircleCollider2D circle)
		{
			Vector3 c = circle.transform.position;
			for (int i = 0; i + 1 < points.Length; i++) {
				Vector3 a = transform.position + transform.rotation * points [i];
				Vector3 ab = transform.position + transform.rotation * points [i + 1] - a;
				float t = Mathf.Clamp01 (((c.x - a.x) * ab.x + (c.y - a.y) * ab.y) / (ab.x * ab.x + ab.y * ab.y));
				float dx = a.x + ab.x * t - c.x, dy = a.y + ab.y * t - c.y;
				if (dx * dx + dy * dy <= circle.radius * circle.radius) {
					return true;
				}
			}
			return false;
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public void Play ()
		{
			Debug.Log ("particles: " + name + " at " + transform.position);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play ()
		{
			Debug.Log ("sound: " + clip.name);
		}

		public void PlayOneShot (AudioClip oneShot)
		{
			Debug.Log ("sound: " + oneShot.name);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine ("warning: " + message);
		}
	}

	public static class Application
	{
		static string dataFolder = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "bounce-game");

		/// <summary>
		/// Always Android, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// Made when asked for, as on a phone; tests point it at a temporary folder.
		public static string persistentDataPath {
			get { return Directory.CreateDirectory (dataFolder).FullName; }
			set { dataFolder = value; }
		}

		public static string dataPath { get { return "/data/app/base.apk"; } }

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open url: " + url);
		}
	}

	// Kept in a file under Application.persistentDataPath, read back on the next run.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		internal static string loadedFrom;

		static string File { get { return Path.Combine (Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if (loadedFrom != File) {
					loadedFrom = File;
					values = System.IO.File.Exists (File) ? System.IO.File.ReadAllLines (File).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			string value;
			return Values.TryGetValue (key, out value) ? int.Parse (value) : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value.ToString ();
		}

		public static void Save ()
		{
			// Only this writes the file; Unity also writes preferences to disk when the
			// application quits.
			System.IO.File.WriteAllLines (File, Values.Select (p => p.Key + "\t" + p.Value));
		}
	}

	// Calls the static method of the C# class whose full name is the Java class name.
	public class AndroidJavaClass : IDisposable
	{
		readonly Type type;

		public AndroidJavaClass (string className)
		{
			type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (className)).First (t => t != null);
		}

		public void CallStatic (string methodName, params object[] args)
		{
			type.GetMethod (methodName).Invoke (null, args);
		}

		// No Java class handle to release.
		public void Dispose ()
		{
		}
	}

	// The platform's leaderboards and achievements: prints and keeps what it is sent.
	public static class Social
	{
		public static readonly List<string> Reported = new List<string> ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Record ("score " + board + " " + score, callback);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Record ("progress " + achievementID + " " + progress.ToString ("0.##"), callback);
		}

		static void Record (string report, Action<bool> callback)
		{
			Console.WriteLine ("social: " + report);
			Reported.Add (report);
			// Every report succeeds at once; Unity's platform calls back later with the real
			// outcome.
			callback (true);
		}
	}

	public class Texture2D : Object
	{
		int width, height;

		public Texture2D (int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		// No renderer draws: the pixels stay blank.
		public void ReadPixels (Rect source, int destX, int destY)
		{
		}

		public void Apply ()
		{
		}

		public byte[] EncodeToPNG ()
		{
			var png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk (png, "IHDR", BigEndian (width).Concat (BigEndian (height)).Concat (new byte[] { 8, 2, 0, 0, 0 }).ToArray ());
			var pixels = new MemoryStream ();
			using (var z = new ZLibStream (pixels, CompressionLevel.Optimal)) {
				z.Write (new byte[(width * 3 + 1) * height]);
			}
			Chunk (png, "IDAT", pixels.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		static byte[] BigEndian (int value)
		{
			return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}

		static void Chunk (Stream png, string type, byte[] data)
		{
			var body = Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
			uint crc = 0xFFFFFFFF;
			foreach (var b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			png.Write (BigEndian (data.Length));
			png.Write (body);
			png.Write (BigEndian ((int)~crc));
		}
	}

	public class ResourceRequest
	{
		public Object asset;
	}

	public static class Resources
	{
		// The assets, by name; the start registers them.
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		// Yielded by a coroutine, the request resumes it a frame later.
		public static ResourceRequest LoadAsync (string path)
		{
			Object asset;
			assets.TryGetValue (path, out asset);
			return new ResourceRequest { asset = asset };
		}
	}

	public class WWW
	{
		public static string EscapeURL (string s)
		{
			return WebUtility.UrlEncode (s);
		}
	}
}
