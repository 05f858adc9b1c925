using System;

/// <summary>
/// Event arguments describing a foe.
/// </summary>
public class FoeEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="spawned">If set to <c>true</c> spawned.</param>
	public FoeEventArgs(bool spawned)
	{
		// The same event reports both outcomes, so handlers must check Spawned.
		Spawned = spawned;
	}

	/// <summary>
	/// Did the foe spawn?
	/// </summary>
	/// <value><c>true</c> if spawned; otherwise, <c>false</c>.</value>
	public bool Spawned { get; private set; }
}
