using System;

/// <summary>
/// Event arguments describing a consumed shield.
/// </summary>
public class ShieldConsumedEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="playerSurvived">Whether the player survived.</param>
	public ShieldConsumedEventArgs(bool playerSurvived)
	{
		// The property name PlayerSurivved is spelled as declared, so callers must use that
		// spelling.
		PlayerSurivved = playerSurvived;
	}

	/// <summary>
	/// Gets or sets a value indicating whether player survived the shield consumption.
	/// </summary>
	/// <value><c>true</c> if player surivved; otherwise, <c>false</c>.</value>
	public bool PlayerSurivved { get; private set; }
}
