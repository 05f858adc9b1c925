using UnityEngine;

/// <summary>
/// The daily quest: a goal counted from the game's events, persisted until it is claimed.
/// </summary>
public static class QuestTracker
{
	private const string KeyGoal = "ffc40000";
	private const string KeyProgress = "ffc40010";

	/// <summary>
	/// The goals: their text key (a stats key, shown with the status) and the count to reach.
	/// </summary>
	private static readonly string[] Keys = { "QJump", "QRun", "QKO" };
	private static readonly int[] Targets = { 10, 3, 5 };

	/// <summary>
	/// Coins paid when the quest is claimed.
	/// </summary>
	public static int RewardAmt { get { return 150; } }

	private static int Goal { get { return Settings.Load(KeyGoal, 0) - 1; } }
	private static int Progress { get { return Settings.Load(KeyProgress, 0); } }

	/// <summary>
	/// Progress over target, e.g. "3/10".
	/// </summary>
	public static string Status { get { return IsActive() ? Mathf.Min(Progress, Targets[Goal]) + "/" + Targets[Goal] : string.Empty; } }

	public static string TextKey { get { return IsActive() ? Keys[Goal] : null; } }

	public static void Init()
	{
		EventManager.OnJump -= OnJump;
		EventManager.OnJump += OnJump;
		EventManager.OnGame -= OnGame;
		EventManager.OnGame += OnGame;
		EventManager.OnKnockout -= OnKnockout;
		EventManager.OnKnockout += OnKnockout;
		Refresh();
	}

	public static bool IsActive()
	{
		return Goal >= 0 && Goal < Keys.Length;
	}

	public static bool IsComplete()
	{
		return IsActive() && Progress >= Targets[Goal];
	}

	/// <summary>
	/// Without an active quest, a new goal is drawn.
	/// </summary>
	public static void Refresh()
	{
		if (!IsActive())
		{
			Settings.Save(KeyGoal, Random.Range(0, Keys.Length) + 1);
			Settings.Save(KeyProgress, 0);
		}
	}

	public static void Clear()
	{
		Settings.Save(KeyGoal, 0);
		Settings.Save(KeyProgress, 0);
	}

	private static void Count(int goal)
	{
		if (Goal == goal && !IsComplete())
			Settings.Save(KeyProgress, Progress + 1);
	}

	private static void OnJump()
	{
		Count(0);
	}

	private static void OnGame()
	{
		Count(1);
	}

	private static void OnKnockout()
	{
		Count(2);
	}
}
