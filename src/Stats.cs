/*
 * Persists lifetime totals (jumps, runs, knockouts, quests, rewards, victories, versus wins and
 * seconds survived) through Settings, counting them from EventManager events. Init subscribes the
 * handlers, which each raise a stored total. OnGame and OnKnockout share RunStart and LastTime, so
 * survived time adds only new seconds.
 */
using UnityEngine;

/// <summary>
/// Totals counted from the game's events, persisted.
/// </summary>
public static class Stats
{
	private const string KeyJump = "ffc32000";
	private const string KeyKO = "ffc32010";
	private const string KeyQuest = "ffc32020";
	private const string KeyReward = "ffc32030";
	private const string KeyRun = "ffc32040";
	private const string KeyTime = "ffc32050";
	private const string KeyVictory = "ffc32060";
	private const string KeyVsWin = "ffc32070";

	private static float RunStart;

	/// <summary>
	/// Seconds from the start of the last run to its last knockout.
	/// </summary>
	public static float LastTime { get; private set; }

	public static int TotalJump { get { return Settings.Load(KeyJump, 0); } }
	public static int TotalKO { get { return Settings.Load(KeyKO, 0); } }
	public static int TotalQuest { get { return Settings.Load(KeyQuest, 0); } }
	public static int TotalReward { get { return Settings.Load(KeyReward, 0); } }
	public static int TotalRun { get { return Settings.Load(KeyRun, 0); } }
	/// <summary>
	/// The stored value is an int, so this total is in whole seconds.
	/// </summary>
	public static float TotalTime { get { return Settings.Load(KeyTime, 0); } }
	public static int TotalVictory { get { return Settings.Load(KeyVictory, 0); } }
	public static int TotalVsWin { get { return Settings.Load(KeyVsWin, 0); } }

	/// <summary>
	/// Each handler is removed before it is added, so calling Init again leaves one subscription
	/// and nothing counts twice.
	/// </summary>
	public static void Init()
	{
		EventManager.OnJump -= OnJump;
		EventManager.OnJump += OnJump;
		EventManager.OnGame -= OnGame;
		EventManager.OnGame += OnGame;
		EventManager.OnKnockout -= OnKnockout;
		EventManager.OnKnockout += OnKnockout;
		EventManager.OnReward -= OnReward;
		EventManager.OnReward += OnReward;
		EventManager.OnVictory -= OnVictory;
		EventManager.OnVictory += OnVictory;
		EventManager.OnVsResult -= OnVsResult;
		EventManager.OnVsResult += OnVsResult;
	}

	/// <summary>
	/// A missing key reads as 0, so the first count stores amt.
	/// </summary>
	private static void Count(string key, int amt = 1)
	{
		Settings.Save(key, Settings.Load(key, 0) + amt);
	}

	private static void OnJump()
	{
		Count(KeyJump);
	}

	private static void OnGame()
	{
		RunStart = Time.time;
		LastTime = 0f;
		Count(KeyRun);
	}

	/// <summary>
	/// Survived time adds only what passed since the previous knockout of the run.
	/// </summary>
	private static void OnKnockout()
	{
		// With a run starting at Time.time 10 and a knockout at 40, last is 30 and 30 is added. A
		// revive and knockout at 55 give last 45, which adds 15.
		float last = Time.time - RunStart;
		Count(KeyTime, Mathf.RoundToInt(last - LastTime));
		LastTime = last;
		Count(KeyKO);
	}

	private static void OnReward(RewardEventArgs e)
	{
		// A reward whose source is "quest" counts as a quest; any other source, such as "promo",
		// counts as a reward.
		Count(e.Source == "quest" ? KeyQuest : KeyReward);
	}

	private static void OnVictory()
	{
		Count(KeyVictory);
	}

	private static void OnVsResult(VsResultEventArgs e)
	{
		if (e.WinnerId == PhotonNetwork.player.ID)
			Count(KeyVsWin);
	}
}
