using System;

/// <summary>
/// Event arguments describing promo items.
/// </summary>
public class PromoEventArgs : EventArgs
{
	/// <summary>
	/// The promo items.
	/// </summary>
	public PromoItem[] Items;

	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="items">The promo items.</param>
	public PromoEventArgs(params PromoItem[] items)
	{
		// The array reference is kept, not copied. The public field can also be reassigned after
		// construction.
		Items = items;
	}
}
