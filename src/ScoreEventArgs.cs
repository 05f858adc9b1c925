using System;

/// <summary>
/// Event arguments describing a score update.
/// </summary>
public class ScoreEventArgs : EventArgs
{
	/// <summary>
	/// Constructs the event with the specified parameters.
	/// </summary>
	public ScoreEventArgs(int score, float scoreReal)
	{
		// Score and ScoreReal are set independently. Nothing here keeps them in step, for example
		// 12 and 12.4.
		Score = score;
		ScoreReal = scoreReal;
	}

	/// <summary>
	/// Gets the score.
	/// </summary>
	public int Score { get; private set; }

	/// <summary>
	/// Gets the real-valued score.
	/// </summary>
	public float ScoreReal { get; private set; }
}
