using System;

/// <summary>
/// Event arguments describing a knockout.
/// </summary>
public class KnockoutEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="source">The knockout source.</param>
	public KnockoutEventArgs(string source)
	{
		// Source is free text. It may be null, and handlers must not assume a fixed set of values.
		Source = source;
	}

	/// <summary>
	/// Gets the knockout source.
	/// </summary>
	/// <value>The source.</value>
	public string Source { get; private set; }
}
