using System;

/// <summary>
/// Event arguments describing a prize.
/// </summary>
public class PrizeEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="open">If set to <c>true</c> open.</param>
	public PrizeEventArgs(bool open)
	{
		// Open true and open false share this one event type.
		Open = open;
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="PrizeEventArgs"/> open.
	/// </summary>
	/// <value><c>true</c> if open; otherwise, <c>false</c>.</value>
	public bool Open { get; private set; }
}
