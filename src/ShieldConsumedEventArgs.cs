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
		PlayerSurvived = playerSurvived;
	}

	/// <summary>
	/// Gets or sets a value indicating whether player survived the shield consumption.
	/// </summary>
	/// <value><c>true</c> if player survived; otherwise, <c>false</c>.</value>
	public bool PlayerSurvived { get; private set; }
}
