// The start: registers the scenes, starts the reminders, loads Home, then runs the frames on the
// commands typed on standard input, one a line, as a phone's touches, keys and app switches.
using System;
using System.Globalization;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null && Execute (line)) {
		}
		// Unity writes PlayerPrefs when the app quits.
		PlayerPrefs.Save ();
	}

	public static void Start ()
	{
		Scenes.Register ();
		MessagePushController.InitMessagePush ();
		MadLevel.LoadLevelByName ("Home");
		Engine.Frame ();
	}

	// False on quit.
	public static bool Execute (string line)
	{
		var words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words [0]) {
		case "quit":
			return false;
		case "wait":
			Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			break;
		case "tap":
			Input.mousePosition = new Vector3 (float.Parse (words [1], CultureInfo.InvariantCulture), float.Parse (words [2], CultureInfo.InvariantCulture), 0);
			Press ("TapArea");
			break;
		case "click":
			Press (words [1]);
			break;
		case "key":
			Input.Press ((KeyCode)Enum.Parse (typeof(KeyCode), words [1]));
			break;
		case "background":
		case "foreground":
			Engine.ApplicationPause (words [0] == "background");
			Engine.Frame ();
			break;
		case "show":
			Console.Write (Engine.Dump ());
			break;
		case "":
			break;
		default:
			Console.WriteLine ("commands: wait S, tap X Y, click NAME, key NAME, background, foreground, show, quit");
			break;
		}
		return true;
	}

	// Presses the active button or MadSprite of that name, then runs a frame.
	static void Press (string name)
	{
		var go = GameObject.Find (name);
		var button = go == null ? null : go.GetComponent<Button> ();
		var sprite = go == null ? null : go.GetComponent<MadSprite> ();
		if (button != null) {
			button.onClick.Invoke ();
		} else if (sprite != null) {
			sprite.onMouseDown?.Invoke (sprite);
			sprite.onTap?.Invoke (sprite);
		} else {
			Console.WriteLine ("no active button " + name);
		}
		Engine.Frame ();
	}
}
