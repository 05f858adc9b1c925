using System;

/// <summary>
/// Event arguments describing a coin shower.
/// </summary>
public class CoinShowerEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="amount">The amount.</param>
	/// <param name="iconRep">The icon repetitions.</param>
	/// <param name="useMult">Whether to use the multiplier.</param>
	public CoinShowerEventArgs(int amount, int iconRep = 0, bool useMult = true)
	{
		// Amount is stored unscaled. Handlers decide whether to apply the multiplier when UseMult
		// is true.
		Amount = amount;
		// The default of 0 icon repetitions is passed on as it is. This class gives it no meaning.
		IconRep = iconRep;
		// UseMult defaults to true. A caller must pass false to keep the raw Amount.
		UseMult = useMult;
	}

	/// <summary>
	/// Gets the amount.
	/// </summary>
	/// <value>The amount.</value>
	public int Amount { get; private set; }

	/// <summary>
	/// Gets the icon repetitions.
	/// </summary>
	/// <value>The icon rep.</value>
	public int IconRep { get; private set; }

	/// <summary>
	/// Gets a value indicating whether this <see cref="CoinShowerEventArgs"/> use mult.
	/// </summary>
	/// <value><c>true</c> if use mult; otherwise, <c>false</c>.</value>
	public bool UseMult { get; private set; }
}
