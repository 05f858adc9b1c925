using System;

/// <summary>
/// Event arguments describing a game mode.
/// </summary>
public class ModeEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="mode">The game mode.</param>
	public ModeEventArgs(GameMode mode)
	{
		// The mode is carried as a value. This does not change Settings.Mode.
		Mode = mode;
	}

	/// <summary>
	/// Gets the game mode.
	/// </summary>
	/// <value>The mode.</value>
	public GameMode Mode { get; private set; }
}
