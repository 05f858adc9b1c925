/// <summary>
/// Icons of the incentives.
/// </summary>
public enum IncentImg
{
	Coin,
	Prize
}
