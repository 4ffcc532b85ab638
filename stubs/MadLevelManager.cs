// Stand-in for Mad Level Manager: the level list (src/levels.txt: name, type, scene, arguments) in
// configuration order, loading by name, first, next and reload, the profile kept in PlayerPrefs,
// and the tappable sprite.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Other, Level, Extra }

		class Entry
		{
			public string name, scene, arguments;
			public Type type;
		}

		static List<Entry> levels;

		public static string currentLevelName;
		public static string arguments;

		static List<Entry> Levels {
			get {
				if (levels == null) {
					levels = File.ReadAllLines (Path.Combine (System.AppContext.BaseDirectory, "levels.txt"))
						.Where (l => l.Trim () != "" && !l.StartsWith ("#")).Select (l => l.Split ((char[])null, System.StringSplitOptions.RemoveEmptyEntries))
						.Select (p => new Entry { name = p [0], type = (Type)System.Enum.Parse (typeof(Type), p [1]), scene = p [2], arguments = p.Length > 3 ? p [3] : null }).ToList ();
				}
				return levels;
			}
		}

		static IEnumerable<Entry> After ()
		{
			return Levels.SkipWhile (l => l.name != currentLevelName).Skip (1);
		}

		static void Load (Entry level)
		{
			currentLevelName = level.name;
			arguments = level.arguments;
			Engine.LoadScene (level.scene);
		}

		public static void LoadLevelByName (string levelName)
		{
			Load (Levels.First (l => l.name == levelName));
		}

		public static void LoadFirst ()
		{
			Load (Levels.First (l => l.type == Type.Level));
		}

		public static bool HasNext (Type levelType)
		{
			return After ().Any (l => l.type == levelType);
		}

		public static void LoadNext (Type levelType)
		{
			Load (After ().First (l => l.type == levelType));
		}

		public static void ReloadCurrent ()
		{
			LoadLevelByName (currentLevelName);
		}

		// The names of the levels of a type in configuration order: the level select screen's buttons.
		public static string[] GetAllLevelNames (Type levelType)
		{
			return Levels.Where (l => l.type == levelType).Select (l => l.name).ToArray ();
		}

		public static string GetNextLevelName ()
		{
			return After ().Select (l => l.name).FirstOrDefault ();
		}
	}

	public static class MadLevelProfile
	{
		public static void SetLevelInteger (string levelName, string property, int value)
		{
			PlayerPrefs.SetInt ("level_" + levelName + "_" + property, value);
		}

		public static int GetLevelInteger (string levelName, string property)
		{
			return PlayerPrefs.GetInt ("level_" + levelName + "_" + property);
		}

		public static void SetCompleted (string levelName, bool completed)
		{
			SetLevelInteger (levelName, "completed", completed ? 1 : 0);
		}

		public static void SetLocked (string levelName, bool locked)
		{
			SetLevelInteger (levelName, "locked", locked ? 1 : 0);
		}

		public static void Save ()
		{
			PlayerPrefs.Save ();
		}
	}

	public class MadSprite : MonoBehaviour
	{
		public delegate void Action (MadSprite sprite);

		public Action onTap;
		public Action onMouseDown;
	}
}
