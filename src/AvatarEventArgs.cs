using System;

/// <summary>
/// Event arguments describing an avatar.
/// </summary>
public class AvatarEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="def">The avatar definition.</param>
	/// <param name="owned">If set to <c>true</c> owned.</param>
	/// <param name="ownedTotal">Owned total.</param>
	/// <param name="avatarTotal">Avatar total.</param>
	/// <param name="price">Price.</param>
	public AvatarEventArgs(AvatarDef def, bool owned, int ownedTotal, int avatarTotal, string price)
	{
		// Subscribers get the definition as passed. A null definition is not rejected here.
		Definition = def;
		// Owned describes this avatar only. OwnedTotal and AvatarTotal give the collection counts.
		Owned = owned;
		// The caller keeps the counts consistent, for example 3 owned of 12 in total. Nothing here
		// checks that OwnedTotal is no more than AvatarTotal.
		OwnedTotal = ownedTotal;
		AvatarTotal = avatarTotal;
		// The price is a string, already formatted for display. It is not a number to calculate
		// with.
		Price = price;
	}

	/// <summary>
	/// The definition.
	/// </summary>
	/// <value>The definition.</value>
	public AvatarDef Definition { get; private set; }

	/// <summary>
	/// Gets a value indicating whether this <see cref="AvatarEventArgs"/> is owned.
	/// </summary>
	/// <value><c>true</c> if owned; otherwise, <c>false</c>.</value>
	public bool Owned { get; private set; }

	/// <summary>
	/// The number of owned avatars.
	/// </summary>
	/// <value>The owned total.</value>
	public int OwnedTotal { get; private set; }

	/// <summary>
	/// The total number of avatars.
	/// </summary>
	/// <value>The avatar total.</value>
	public int AvatarTotal { get; private set; }

	/// <summary>
	/// The price.
	/// </summary>
	/// <value>The price.</value>
	public string Price { get; private set; }
}
