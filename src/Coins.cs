using Crystal;

/// <summary>
/// The player's coins, persisted.
/// </summary>
public static class Coins
{
	private const string KeyTotal = "ffc30000";

	public static int Total { get { return Settings.Load(KeyTotal, 0); } }

	/// <summary>
	/// What pickups are multiplied by; no purchase raises it in this build.
	/// </summary>
	public static int Mult { get { return 1; } }

	public static void Init()
	{
		EventManager.OnCoinShower -= OnCoinShower;
		EventManager.OnCoinShower += OnCoinShower;
	}

	public static void Add(int amt)
	{
		Settings.Save(KeyTotal, Total + amt);
		LogWrap.LogFormat(LogCat.Game, "Coins {0:+#;-#} = {1}", amt, Total);
	}

	public static void Subtract(int amt)
	{
		Add(-amt);
	}

	private static void OnCoinShower(CoinShowerEventArgs e)
	{
		Add(e.UseMult ? e.Amount * Mult : e.Amount);
	}
}
