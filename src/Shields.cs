using Crystal;

/// <summary>
/// The player's shields, persisted. While UseShield is on and one is left, the player holds one:
/// from the start of a run or a revive, and whenever the count changes.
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
		EventManager.OnPlay -= Equip;
		EventManager.OnPlay += Equip;
		EventManager.OnRevive -= Equip;
		EventManager.OnRevive += Equip;
	}

	public static void Add(int amt)
	{
		SetTotal(Total + amt);
	}

	public static void Subtract(int amt)
	{
		SetTotal(Total - amt);
	}

	private static void SetTotal(int total)
	{
		Settings.Save(KeyTotal, total);
		LogWrap.LogFormat(LogCat.Game, "Shields = {0}", total);
		Equip();
	}

	/// <summary>
	/// Tells the player's shield whether one is held.
	/// </summary>
	private static void Equip()
	{
		EventManager.FireShield(new ShieldEventArgs(Held));
	}

	private static void OnShieldShower(ShieldShowerEventArgs e)
	{
		Add(e.UseMult ? e.Amount * Mult : e.Amount);
	}

	/// <summary>
	/// A consumed shield is spent.
	/// </summary>
	private static void OnShieldConsumed(ShieldConsumedEventArgs e)
	{
		Subtract(1);
	}
}
