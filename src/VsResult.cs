/// <summary>
/// Holds a player ID and a real-valued score, set once by the constructor, plus two negative
/// reserved ID constants.
/// </summary>
public class VsResult
{
	public const int DrawId = -10;
	public const int DisconId = -11;

	public VsResult(int playerId, float scoreReal)
	{
		PlayerId = playerId;
		ScoreReal = scoreReal;
	}

	public int PlayerId { get; private set; }
	public float ScoreReal { get; private set; }
}
