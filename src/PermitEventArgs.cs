using System;

/// <summary>
/// Event arguments describing a permission result.
/// </summary>
public class PermitEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="p">The permission.</param>
	/// <param name="granted">If set to <c>true</c> granted.</param>
	public PermitEventArgs(Permission p, bool granted)
	{
		// The permission and its outcome are paired, so one handler can serve several permission
		// types.
		Perm = p;
		Granted = granted;
	}

	/// <summary>
	/// The permission being requested.
	/// </summary>
	/// <value>The perm.</value>
	public Permission Perm { get; private set; }

	/// <summary>
	/// Gets a value indicating whether this <see cref="PermitEventArgs"/> granted.
	/// </summary>
	/// <value><c>true</c> if granted; otherwise, <c>false</c>.</value>
	public bool Granted { get; private set; }
}
