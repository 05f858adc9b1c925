/// <summary>
/// The challenge's level table and progress. Filled by issue 8.
/// </summary>
public static partial class Challenge
{
	public static int GetProgress() { throw new System.NotImplementedException("issue 8"); }
	public static ChunkRsc NextChunk() { throw new System.NotImplementedException("issue 8"); }
	public static void LevelStart() { throw new System.NotImplementedException("issue 8"); }
	public static void LevelCompleted() { throw new System.NotImplementedException("issue 8"); }
	public static void LevelEnd() { throw new System.NotImplementedException("issue 8"); }
}
