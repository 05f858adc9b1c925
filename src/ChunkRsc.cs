/// <summary>
/// Level chunks, by their resource names under Chunks/.
/// </summary>
public enum ChunkRsc
{
	Default,
	Flat,
	Hurdles,
	Bounce,
	Party,
	ChallengeStart,
	ChallengeGoal
}
