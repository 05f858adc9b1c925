using System;

/// <summary>
/// Event arguments describing a waiting indicator.
/// </summary>
public class WaitEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	/// <param name="id">The identifier.</param>
	/// <param name="locKey">The localisation key.</param>
	/// <param name="deactivateDelay">The deactivation delay.</param>
	public WaitEventArgs(bool enable, string id, string locKey = null, float deactivateDelay = 0)
	{
		// Enable true shows the indicator and false hides it. Id says which indicator.
		Enable = enable;
		// Callers should use the same Id for the show event and the later hide event.
		Id = id;
		// LocKey defaults to null when no text is given for the indicator.
		LocKey = locKey;
		// DeactivateDelay defaults to 0 and is stored unclamped. The unit is decided by the
		// handler.
		DeactivateDelay = deactivateDelay;
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="WaitEventArgs"/> enable.
	/// </summary>
	/// <value><c>true</c> if enable; otherwise, <c>false</c>.</value>
	public bool Enable { get; private set; }

	/// <summary>
	/// Gets or sets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public string Id { get; private set; }

	/// <summary>
	/// Gets or sets the localisation key.
	/// </summary>
	/// <value>The localisation key.</value>
	public string LocKey { get; private set; }

	/// <summary>
	/// Gets or sets the deactivation delay.
	/// </summary>
	/// <value>The deactivation delay.</value>
	public float DeactivateDelay { get; private set; }
}
