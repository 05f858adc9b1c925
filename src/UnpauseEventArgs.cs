using System;

/// <summary>
/// Event arguments describing an unpause.
/// </summary>
public class UnpauseEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	public UnpauseEventArgs()
	{
	}

	/// <summary>
	/// Is the user returning from gameplay?
	/// </summary>
	/// <value><c>true</c> if is gameplay; otherwise, <c>false</c>.</value>
	public bool IsGameplay { get { return MainCanvas.IsGameplay; } }
}
