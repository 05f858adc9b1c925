using System;

/// <summary>
/// Event arguments describing the end of a video.
/// </summary>
public class VideoEndEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	/// <param name="result">The video result.</param>
	public VideoEndEventArgs(VideoResult result)
	{
		// The video result is passed on unchanged.
		Result = result;
	}

	/// <summary>
	/// Gets the video result.
	/// </summary>
	/// <value>The result.</value>
	public VideoResult Result { get; private set; }
}
