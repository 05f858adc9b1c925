using System;

/// <summary>
/// Event arguments describing the detail level.
/// </summary>
public class DetailEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="high">Whether high detail is used.</param>
	public DetailEventArgs(bool high)
	{
		// The high-detail flag is a single boolean, with no intermediate levels.
		High = high;
	}

	/// <summary>
	/// Gets the detail reference.
	/// </summary>
	/// <value><c>true</c> if high; otherwise, <c>false</c>.</value>
	public bool High { get; private set; }
}
