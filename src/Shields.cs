using Crystal;

/// <summary>
/// The player's shields, persisted. While UseShield is on and one is left, the player holds one.
/// </summary>
public static class Shields
{
	private const string KeyTotal = "ffc30100";
	private const string KeyUse = "ffc30110";

	public static int Total { get { return Settings.Load(KeyTotal, 0); } }

	public static int Mult { get { return 1; } }

	public static bool UseShield { get { return Settings.Load(KeyUse, 1) != 0; } }

	private static bool Held { get { return UseShield && Total > 0; } }

	public static void Init()
	{
		EventManager.OnShieldShower -= OnShieldShower;
		EventManager.OnShieldShower += OnShieldShower;
		EventManager.OnShieldConsumed -= OnShieldConsumed;
		EventManager.OnShieldConsumed += OnShieldConsumed;
	}

	public static void Add(int amt)
	{
		SetTotal(Total + amt);
	}

	public static void Subtract(int amt)
	{
		SetTotal(Total - amt);
	}

	/// <summary>
	/// Tells the player's shield when holding one changes.
	/// </summary>
	private static void SetTotal(int total)
	{
		bool held = Held;
		Settings.Save(KeyTotal, total);
		LogWrap.LogFormat(LogCat.Game, "Shields = {0}", total);
		if (held != Held)
			EventManager.FireShield(new ShieldEventArgs(Held));
	}

	private static void OnShieldShower(ShieldShowerEventArgs e)
	{
		Add(e.UseMult ? e.Amount * Mult : e.Amount);
	}

	/// <summary>
	/// A consumed shield is spent; the next one is held if any remain.
	/// </summary>
	private static void OnShieldConsumed(ShieldConsumedEventArgs e)
	{
		Subtract(1);
		if (Held)
			EventManager.FireShield(new ShieldEventArgs(true));
	}
}
