using System;

/// <summary>
/// Event arguments describing a notification toggle.
/// </summary>
public class NotifyEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public NotifyEventArgs(bool enable)
	{
		// One event both enables and disables, depending on Enable.
		Enable = enable;
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="NotifyEventArgs"/> enable.
	/// </summary>
	/// <value><c>true</c> if enable; otherwise, <c>false</c>.</value>
	public bool Enable { get; private set; }
}
