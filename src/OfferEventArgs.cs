using System;

/// <summary>
/// Event arguments describing an offer.
/// </summary>
public class OfferEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="source">The offer source.</param>
	public OfferEventArgs(string source)
	{
		// Source is free text, passed on unchecked.
		Source = source;
	}

	/// <summary>
	/// Gets or sets the offer source.
	/// </summary>
	/// <value>The source.</value>
	public string Source { get; private set; }
}
