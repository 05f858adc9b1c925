using Ads;
using UnityEngine;

/// <summary>
/// Rewarded videos, on the platforms with the ad service; the outcome comes back as OnVideoEnd.
/// </summary>
public static class AdManager
{
	/// <summary>
	/// Seconds after a video before another is ready.
	/// </summary>
	private const float Cooldown = 30f;
	private static float ReadyAt;

	public static bool IsSupported()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static bool IsVideoReady(string placementId)
	{
		return IsSupported() && Time.realtimeSinceStartup >= ReadyAt && AdService.IsReady(placementId);
	}

	public static void ResetCooldown()
	{
		ReadyAt = 0f;
	}

	public static void ShowVideo(string placementId)
	{
		ReadyAt = Time.realtimeSinceStartup + Cooldown;
		AdService.Show(placementId, r => EventManager.FireVideoEnd(new VideoEndEventArgs(
			r == ShowResult.Finished ? VideoResult.Succeeded : r == ShowResult.Skipped ? VideoResult.Skipped : VideoResult.Failed)));
	}
}
