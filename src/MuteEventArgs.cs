using System;
using Crystal;

/// <summary>
/// Event arguments describing an audio mute change.
/// </summary>
public class MuteEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="cat">The audio category.</param>
	/// <param name="mute">If set to <c>true</c> mute.</param>
	public MuteEventArgs(AudCat cat, bool mute)
	{
		// Each event targets one audio category, so muting several categories needs several
		// events.
		Cat = cat;
		// Mute true silences the category and false restores it.
		Mute = mute;
	}

	/// <summary>
	/// The audio category.
	/// </summary>
	/// <value>The category.</value>
	public AudCat Cat { get; private set; }

	/// <summary>
	/// Gets a value indicating whether this <see cref="MuteEventArgs"/> mute.
	/// </summary>
	/// <value><c>true</c> if mute; otherwise, <c>false</c>.</value>
	public bool Mute { get; private set; }
}
