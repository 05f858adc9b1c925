using System;

/// <summary>
/// Event arguments describing a closed modal message.
/// </summary>
public class ModalMsgClosedEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified message identifier.
	/// </summary>
	/// <param name="id">The identifier.</param>
	public ModalMsgClosedEventArgs(ModalMsgId id)
	{
		// This Id lets a closed event be matched to the modal message that raised it.
		Id = id;
	}

	/// <summary>
	/// Gets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public ModalMsgId Id { get; private set; }
}
