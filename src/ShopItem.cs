/// <summary>
/// Items of the shop.
/// </summary>
public enum ShopItem
{
	Coins,
	Shields
}
