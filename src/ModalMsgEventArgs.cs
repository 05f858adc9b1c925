using System;

/// <summary>
/// Event arguments describing a modal message.
/// </summary>
public class ModalMsgEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="localised">Whether the title and body are localised.</param>
	/// <param name="title">The title.</param>
	/// <param name="body">The body text.</param>
	/// <param name="id">The message identifier.</param>
	public ModalMsgEventArgs(bool localised, string title, string body, ModalMsgId id = ModalMsgId.None)
	{
		// Localised tells handlers whether Title and Body are final text or need translating.
		Localised = localised;
		// Title and Body are stored as given. Null or empty values are not replaced.
		Title = title;
		Body = body;
		// The default ModalMsgId.None is used when the caller does not need to match the message
		// to a later closed event.
		Id = id;
	}

	/// <summary>
	/// Gets or sets a value indicating whether the title and text are localised.
	/// </summary>
	/// <value><c>true</c> if the title and text are localised; otherwise, <c>false</c>.</value>
	public bool Localised { get; private set; }

	/// <summary>
	/// Gets or sets the title.
	/// </summary>
	/// <value>The title.</value>
	public string Title { get; private set; }

	/// <summary>
	/// Gets or sets the text.
	///</summary>
	///<value>The text.</value>
	public string Body { get; private set; }

	/// <summary>
	/// Gets or sets the id.
	///</summary>
	///<value>The id.</value>
	public ModalMsgId Id { get; private set; }
}
