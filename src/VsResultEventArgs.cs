using System;
using UnityEngine;

/// <summary>
/// Event arguments describing a versus match result.
/// </summary>
public class VsResultEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="winnerId">The winner ID.</param>
	/// <param name="pot">The pot.</param>
	public VsResultEventArgs(int winnerId, int pot)
	{
		// The winner ID is stored unchecked. Handlers must compare it against known player IDs.
		WinnerId = winnerId;
		// The pot is an int and is not checked for a negative value.
		Pot = pot;
	}

	/// <summary>
	/// Gets the winner identifier.
	/// </summary>
	/// <value>The winner ID.</value>
	public int WinnerId { get; private set; }

	/// <summary>
	/// Gets the pot.
	/// </summary>
	/// <value>The pot.</value>
	public int Pot { get; private set; }
}
