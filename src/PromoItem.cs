/// <summary>
/// Promoted items, as the main menu names them.
/// </summary>
public enum PromoItem
{
	Facebook,
	Twitter,
	Oopstacles,
	BattleBowls
}
