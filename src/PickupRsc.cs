/// <summary>
/// Pickups, by their resource names under Pickups/.
/// </summary>
public enum PickupRsc
{
	Default = 0,
	Coin = 100,
	MegaCoin = 150,
	Shield = 200
}
