/// <summary>
/// Pairs a chunk resource with a difficulty, which is Easy unless given.
/// </summary>
public class CC
{
    public CC(ChunkRsc rsc, Diff dif = Diff.Easy)
    {
        Rsc = rsc;
        Dif = dif;
    }

    public ChunkRsc Rsc { get; private set; }
    public Diff Dif { get; private set; }
}
