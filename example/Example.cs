// One call of each of the utility library's jobs, with what comes back.
using System;
using System.Collections.Generic;
using DORVARA;
using UnityEngine;

[Serializable]
class Score
{
	public string player = "ann";
	public List<int> rounds = new List<int> { 3, 5 };
}

static class Example
{
	static void Main ()
	{
		Console.WriteLine ("money: " + DORVARAUtils.MoneyForDisplay (1234567m) + ", " + DORVARAUtils.MoneyForDisplay (1234567m, 1) + ", " + DORVARAUtils.MoneyForDisplay (98765432109876m, 2, true).Replace ("\n", "\\n"));
		long stamp = DORVARAUtils.ConvertToTimestamp (new DateTime (2026, 12, 13, 12, 0, 0, DateTimeKind.Utc));
		Console.WriteLine ("timestamp: " + stamp + ", back: " + DORVARAUtils.ConvertTimestamp (stamp).ToUniversalTime ().ToString ("u"));
		Console.WriteLine ("aspect fit: " + DORVARAUtils.GetAspectSizeFit (new Vector2 (400, 200), new Vector2 (100, 100)) + ", fill: " + DORVARAUtils.GetAspectSizeFill (new Vector2 (400, 200), new Vector2 (100, 100)));
		Console.WriteLine ("md5: " + DORVARAUtils.GetMD5 ("hello"));
		Console.WriteLine ("currency: " + DORVARAUtils.GetCurrenceSymbol ());
		string hex = DORVARAUtils.Encrypt ("secret", "key12345"), base64 = DORVARAUtils.EncryptToBase64 ("secret", "key12345");
		byte[] bytes = DORVARAUtils.Encrypt (new byte[] { 1, 2, 3 }, "key12345");
		Console.WriteLine ("encrypt: " + hex + " -> " + DORVARAUtils.Decrypt (hex, "key12345") + ", " + base64 + " -> " + DORVARAUtils.DecryptFromBase64 (base64, "key12345") + ", " + bytes.Length + " bytes");
		Console.WriteLine ("screen: dp " + DORVARAUtils.DP () + ", dpi " + DORVARAUtils.DPI () + ", retina " + DORVARAUtils.IsRetina () + ", " + DORVARAUtils.ScreenSizeWithInch () + " inches, mobile " + DORVARAUtils.IsMobile ());
		Console.WriteLine ("url: " + DORVARAUtils.MakeURLByParams ("https://example.com/share", new Dictionary<string, object> { { "text", "I scored 12!" }, { "level", 3 } }));
		Console.WriteLine ("streaming assets: " + DORVARAUtils.StreamingAssetsPath ());
		var copy = (Score)DORVARAUtils.CloneObject (new Score ());
		Console.WriteLine ("clone: " + copy.player + " " + string.Join (",", copy.rounds));

		// The screenshot and the prefab need frames: the Unity stand-in runs them.
		DORVARAUtils.ScreenShot (path => Console.WriteLine ("screenshot: " + path + ", " + new System.IO.FileInfo (path).Length + " bytes"));
		Resources.assets ["Ball"] = Engine.Prefab (new GameObject ("Ball"));
		DORVARAUtilManager.SharedInstance.LoadPrefabFromResourceWithAsync ("Ball", prefab => Console.WriteLine ("prefab: " + prefab.name));
		Engine.Run (.1f);
	}
}
