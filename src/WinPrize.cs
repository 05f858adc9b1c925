/// <summary>
/// The prize incentive: with enough coins a click opens the prize machine.
/// </summary>
public class WinPrize : IncentiveTimed
{
	public const int Cost = 500;

	public static bool IsAvailable()
	{
		return Coins.Total >= Cost;
	}

	private void Start()
	{
		if (IsComplete())
			RunHighlight();
	}

	protected override string GetTextKey()
	{
		return "WinPrize";
	}

	protected override bool IsComplete()
	{
		return IsAvailable();
	}

	protected override void Activate()
	{
		StopHighlight();
		EventManager.FirePrize(new PrizeEventArgs(true));
	}
}
