using UnityEngine;

public static class AdManager
{
	public static bool IsSupported() { throw new System.NotImplementedException("issue 7"); }
	public static bool IsVideoReady(string placementId) { throw new System.NotImplementedException("issue 7"); }
	public static void ResetCooldown() { throw new System.NotImplementedException("issue 7"); }
	public static void ShowVideo(string placementId) { throw new System.NotImplementedException("issue 7"); }
}
