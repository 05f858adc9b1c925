using System;

/// <summary>
/// Event arguments describing a matchmaking request.
/// </summary>
public class MatchmakeEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="anteId">The ante ID.</param>
	public MatchmakeEventArgs(int anteId)
	{
		// The ante ID is passed through without any range check.
		AnteId = anteId;
	}

	/// <summary>
	/// Gets or sets the ante ID.
	/// </summary>
	/// <value>The ante ID.</value>
	public int AnteId { get; private set; }
}
