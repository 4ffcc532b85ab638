// Stand-in for the GameAnalytics SDK: prints each event and keeps it.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static readonly List<string> Events = new List<string> ();

		static void Send (string e)
		{
			Console.WriteLine ("analytics: " + e);
			Events.Add (e);
		}

		public static void NewDesignEvent (string eventName)
		{
			Send ("design " + eventName);
		}

		public static void NewDesignEvent (string eventName, float eventValue)
		{
			Send ("design " + eventName + " " + eventValue);
		}

		public static void NewProgressionEvent (GAProgressionStatus progressionStatus, string progression01, string progression02)
		{
			Send ("progression " + progressionStatus + " " + progression01 + ":" + progression02);
		}
	}
}
