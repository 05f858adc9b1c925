using System;
using System.Globalization;
using Crystal;
using UnityEngine;

/// <summary>
/// An incentive of the game over panel with a cooldown from its last activation (persisted as
/// server-based time) and a highlight; a click activates it once it is complete.
/// </summary>
public class IncentiveTimed : MonoBehaviour
{
	[SerializeField] protected LocText LocIncentive;
	[SerializeField] private TweenCollection TwnHighlight;

	/// <summary>
	/// Now, counted from the startup time.
	/// </summary>
	private static DateTime Now { get { return Settings.StartupTime.AddSeconds(Time.realtimeSinceStartup); } }

	protected virtual void Awake()
	{
		LocIncentive.SetKey(GetTextKey());
	}

	public void Click()
	{
		if (IsComplete())
			Activate();
	}

	protected virtual void Activate()
	{
	}

	protected virtual string GetTextKey()
	{
		return null;
	}

	protected virtual bool IsComplete()
	{
		return false;
	}

	protected static int CooldownRemaining(DateTime lastActivation, int cooldownSec)
	{
		return Math.Max(0, (int)(lastActivation.AddSeconds(cooldownSec) - Now).TotalSeconds);
	}

	/// <summary>
	/// Complete when the key was never set.
	/// </summary>
	protected static bool IsCooldownComplete(string key, int cooldownSec)
	{
		return !PlayerPrefs.HasKey(key) || CooldownRemaining(GetLastActivation(key), cooldownSec) == 0;
	}

	/// <summary>
	/// A value that does not read gives DateTime.MinValue, so its cooldown is complete.
	/// </summary>
	protected static DateTime GetLastActivation(string key)
	{
		DateTime time;
		DateTime.TryParse(Crypto.DecryptString(PlayerPrefs.GetString(key)), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time);
		return time;
	}

	protected static void SetLastActivation(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, Crypto.EncryptString(time.ToString("o", CultureInfo.InvariantCulture)));
	}

	protected void FireReward()
	{
		EventManager.FireReward(new RewardEventArgs(GetType().Name.ToLower()));
	}

	protected void RunHighlight()
	{
		TwnHighlight.RunTweenLoops();
	}

	protected void StopHighlight()
	{
		TwnHighlight.StopTweenLoops();
	}
}
