using System;

/// <summary>
/// Event arguments describing a feedback state change.
/// </summary>
public class FeedbackEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="state">The feedback state.</param>
	public FeedbackEventArgs(FeedbackState state)
	{
		// The state is fixed at construction, and handlers can only read it.
		State = state;
	}

	/// <summary>
	/// Gets or sets the state.
	/// </summary>
	/// <value>The state.</value>
	public FeedbackState State { get; private set; }
}
