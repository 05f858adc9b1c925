using System;

/// <summary>
/// Event arguments describing a shield shower.
/// </summary>
public class ShieldShowerEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="amount">The amount.</param>
	/// <param name="iconRep">The icon repetitions.</param>
	/// <param name="useMult">Whether to use the multiplier.</param>
	public ShieldShowerEventArgs(int amount, int iconRep = 0, bool useMult = true)
	{
		// Amount is stored unscaled. The multiplier applies only when UseMult is true.
		Amount = amount;
		// An icon repetition count of 0 is passed through unchanged.
		IconRep = iconRep;
		// UseMult defaults to true. Pass false to keep the raw Amount.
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
	/// Gets a value indicating whether this <see cref="ShieldShowerEventArgs"/> use mult.
	/// </summary>
	/// <value><c>true</c> if use mult; otherwise, <c>false</c>.</value>
	public bool UseMult { get; private set; }
}
