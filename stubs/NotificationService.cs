// Stand-in for the Android notification plugin (the phone's alarms), reached through
// AndroidJavaClass: prints and keeps the pending reminders.
using System;
using System.Collections.Generic;

namespace com.renlaro.notification
{
	public static class NotificationService
	{
		public static readonly List<KeyValuePair<DateTime, string>> Pending = new List<KeyValuePair<DateTime, string>> ();

		public static void addNotificationSinceNow (string title, string message, int seconds, bool repeat)
		{
			var due = DateTime.Now.AddSeconds (seconds);
			Console.WriteLine ("reminder at " + due.ToString ("yyyy-MM-dd HH:mm:ss") + ": " + title + ": " + message);
			Pending.Add (new KeyValuePair<DateTime, string> (due, message));
		}

		public static void cancelAll ()
		{
			Console.WriteLine ("reminders cancelled");
			Pending.Clear ();
		}
	}
}
