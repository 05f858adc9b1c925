using UnityEngine;

public static class SocialManager
{
	public static bool IsSupported { get { throw new System.NotImplementedException("issue 11"); } }
	public static bool IsAuth { get { throw new System.NotImplementedException("issue 11"); } }
	public static void Authenticate() { throw new System.NotImplementedException("issue 11"); }
	public static void Signout() { throw new System.NotImplementedException("issue 11"); }
	public static string GetUsername() { throw new System.NotImplementedException("issue 11"); }
	public static void ReportAchievement(string id, double progress, bool incremental) { throw new System.NotImplementedException("issue 11"); }
	public static void ReportLeaderboard(string id, long score) { throw new System.NotImplementedException("issue 11"); }
	public static void ShowAchievementsUI() { throw new System.NotImplementedException("issue 11"); }
	public static void ShowLeaderboardUI() { throw new System.NotImplementedException("issue 11"); }
	public static void LoadCompetitors(GameObject caller, System.Action<string> callback) { throw new System.NotImplementedException("issue 11"); }
}
