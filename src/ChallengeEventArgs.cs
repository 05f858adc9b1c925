using System;

/// <summary>
/// Event arguments describing a challenge.
/// </summary>
public class ChallengeEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="type">The challenge type.</param>
	/// <param name="logicalLevelId">The logical level ID.</param>
	public ChallengeEventArgs(Chal type, int logicalLevelId)
	{
		// The type and level are set together so a handler sees a matching pair.
		Type = type;
		// LogicalLevelId is stored unchecked. Zero or a negative value is passed through as given.
		LogicalLevelId = logicalLevelId;
	}

	/// <summary>
	/// Gets or sets the challenge type.
	/// </summary>
	/// <value>The challenge type.</value>
	public Chal Type { get; private set; }

	/// <summary>
	/// Gets or sets the logical level Id.
	/// </summary>
	/// <value>The logical level ID.</value>
	public int LogicalLevelId { get; private set; }
}
