using System;

/// <summary>
/// Event arguments describing a timescale change.
/// </summary>
public class TimeScaleEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="from">The previous timescale.</param>
	/// <param name="to">The target timescale.</param>
	public TimeScaleEventArgs(float from, float to)
	{
		// Both ends are stored, so handlers can act on the change, for example from 1 to 0.5.
		From = from;
		// To is not clamped. Zero or negative values pass through as given.
		To = to;
	}

	/// <summary>
	/// Gets the previous timescale.
	/// </summary>
	/// <value>From.</value>
	public float From { get; private set; }

	/// <summary>
	/// Gets the target timescale.
	/// </summary>
	/// <value>To.</value>
	public float To { get; private set; }
}
