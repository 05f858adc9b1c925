using System;

/// <summary>
/// Event arguments describing an offerwall result.
/// </summary>
public class OfferwallEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="result">The offerwall result.</param>
	/// <param name="credits">The credits.</param>
	public OfferwallEventArgs(OfferwallResult result, int credits)
	{
		// The result and the credits travel together. Credits is stored as given, including zero
		// or negative values.
		Result = result;
		Credits = credits;
	}

	/// <summary>
	/// Gets the offerwall result.
	/// </summary>
	/// <value>The result.</value>
	public OfferwallResult Result { get; private set; }

	/// <summary>
	/// Gets the credits.
	/// </summary>
	/// <value>The credits.</value>
	public int Credits { get; private set; }
}
