using System;

/// <summary>
/// Event arguments describing a completed purchase.
/// </summary>
public class PurchasedEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="productId">The product identifier.</param>
	public PurchasedEventArgs(string productId)
	{
		// The product identifier is passed through without any validation.
		ProductId = productId;
	}

	/// <summary>
	/// Gets the product identifier.
	/// </summary>
	/// <value>The product identifier.</value>
	public string ProductId { get; private set; }
}
