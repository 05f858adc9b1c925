using System;

/// <summary>
/// Event arguments describing the shop contents.
/// </summary>
public class ShopEventArgs : EventArgs
{
	/// <summary>
	/// The shop items.
	/// </summary>
	public ShopItem[] Items;

	/// <summary>
	/// The offerwall product ID.
	/// </summary>
	public string OfferwallPid;

	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	public ShopEventArgs(ShopItem[] items, string offerwallPid = null)
	{
		// The items array is kept by reference. The public field may be reassigned later.
		Items = items;
		// OfferwallPid defaults to null when the caller has no offerwall product.
		OfferwallPid = offerwallPid;
	}
}
