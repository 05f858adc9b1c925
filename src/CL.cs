/// <summary>
/// Holds an array of chunks along with a milestone flag.
/// </summary>
public class CL
{
    public CL (bool milestone, CC[] chunks)
    {
        Milestone = milestone;
        Chunks = chunks;
    }

    public bool Milestone { get; private set; }
    public CC[] Chunks { get; private set; }
}
