using UnityEngine;

/// <summary>
/// Singleton that creates its own host object on first access, like AnalyticsManager; hands scores
/// and achievements to the platform's Social API.
/// </summary>
public class SocialManager : MonoBehaviour {

	static SocialManager shareInstance;

	public static SocialManager ShareInstance {
		get {
			if (!shareInstance) {
				shareInstance = new GameObject ("_SocialManager").AddComponent<SocialManager> ();
			}
			return shareInstance;
		}
	}

	public void ReportScore (string leaderboardId, int score) {
		Social.ReportScore (score, leaderboardId, success => Debug.Log ("report score " + success));
	}

	/// <summary>
	/// progress runs from 0 to 1; Social takes percent.
	/// </summary>
	public void ReportAchievement (string achievementId, float progress) {
		Social.ReportProgress (achievementId, progress * 100.0, success => Debug.Log ("report achievement " + success));
	}
}
