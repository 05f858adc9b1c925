using System;

/// <summary>
/// Event arguments describing a level chunk request.
/// </summary>
public class ChunkEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="streamId">The stream ID.</param>
	public ChunkEventArgs(int streamId)
	{
		// Assign StreamId first, because the check below reads the property.
		StreamId = streamId;

		// Only stream 0 in Challenge mode gets a set chunk. Other streams and modes leave Override
		// false and Chunk null.
		if (StreamId == 0 && Settings.Mode == GameMode.Challenge)
		{
			Override = true;
			// The chunk is fetched here, at construction, before any handler runs.
			Chunk = Challenge.NextChunk();
		}
	}

	/// <summary>
	/// Gets the stream Id.
	/// </summary>
	/// <value>The stream ID.</value>
	public int StreamId { get; private set; }

	/// <summary>
	/// Gets a value indicating whether the chunk be overriden.
	/// </summary>
	/// <value>The override.</value>
	public bool Override { get; private set; }

	/// <summary>
	/// Gets the level chunk.
	/// </summary>
	/// <value>The chunk.</value>
	public ChunkRsc Chunk { get; private set; }
}
