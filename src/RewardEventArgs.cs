using System;

/// <summary>
/// Event arguments describing a reward.
/// </summary>
public class RewardEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="source">The reward source.</param>
	public RewardEventArgs(string source)
	{
		// Source is free text. Null is not rejected.
		Source = source;
	}

	/// <summary>
	/// Gets or sets the reward source.
	/// </summary>
	/// <value>The source.</value>
	public string Source { get; private set; }
}
