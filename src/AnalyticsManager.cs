/*
 * Forwards game events to the GameAnalytics SDK. Menu and share clicks and infinity-mode deaths
 * become design events named as a colon-separated path ending in the button name or bounce count.
 * Level starts, completions and failures become progression events keyed by mode and grade.
 * Instance builds a host object on first use, and Awake makes the component that woke last the
 * shared one.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {

	static AnalyticsManager  sharedInstance;

	public static AnalyticsManager Instance
	{
		get{
			// Unity's bool test treats a destroyed component as missing, so a new host is built
			// once the old one is gone.
			if(!sharedInstance)
			{
				sharedInstance = new GameObject("_AnalyticsManager").AddComponent<AnalyticsManager>();
			}
			return sharedInstance;
		}
	}

	// Use this for initialization
	void Awake () {
		sharedInstance = this;
	}

	#region INFINITY

	public void LogInfinityUIClick(string buttonName)
	{
		LogEvent ("UI:NAV-INF:" + buttonName);
	}

	public void LogLevelUIClick(string buttonName)
	{
		LogEvent ("UI:NAV-LEVEL:" + buttonName);
	}

	public void LogInfinityShareClick(string buttonName)
	{
		LogEvent ("UI-SHARE:NAV-INF:" + buttonName);
	}

	public void LogLevelShareClick(string buttonName)
	{
		LogEvent ("UI-SHARE:NAV-LEVEL:" + buttonName);
	}

	public void LogInfinityDieAtEdgeCount(int edgeCount)
	{
		// With edgeCount 7 the event name is INFINITY:EDGE:7, so each count becomes a separate
		// event name rather than a value.
		LogEvent ("INFINITY:EDGE:" + edgeCount);
	}
	#endregion

	#region level

	public void LogLevelProcessStart(string levelMode, string levelGrade)
	{
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start,levelMode,levelGrade);
	}

	public void LogLevelProcessComplete(string levelMode, string levelGrade)
	{
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete,levelMode,levelGrade);
	}

	public void LogLevelProcessFailed(string levelMode, string levelGrade)
	{
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail,levelMode,levelGrade);
	}

	#endregion
	#region private funcs

	void LogEvent(string eventName)
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent (eventName);
	}
	void LogEvent(string eventName, float eventValue)
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent (eventName, eventValue);
	}
	#endregion
}
