using System;

/// <summary>
/// Event arguments describing the shield state.
/// </summary>
public class ShieldEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="active">Whether the shield is active.</param>
	public ShieldEventArgs(bool active)
	{
		// One event reports both activation and deactivation.
		Active = active;
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="ShieldEventArgs"/> active.
	/// </summary>
	/// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
	public bool Active { get; private set; }
}
