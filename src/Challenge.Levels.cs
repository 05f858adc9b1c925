#region

using System;

#endregion

/// <summary>
/// The challenge's level table and progress. Each level begins with its start volume and ends with
/// its goal; the last level is where the challenge ends.
/// </summary>
public static partial class Challenge
{
    private const string KeyLevel = "ffc36000";
    private const string AchMilestone = "CHALLENGE_ACHIEVEMENT_ID";

    /// <summary>
    /// The level table's difficulty of the chunk NextChunk last handed on.
    /// </summary>
    public static Diff ChunkDif { get; private set; }

    /// <summary>
    /// Whether this run has reached the challenge's end.
    /// </summary>
    public static bool Ended { get; private set; }

    static Challenge()
    {
        Levels = new[]
        {
            L(false, C(ChunkRsc.Flat)),
            L(false, C(ChunkRsc.Flat), C(ChunkRsc.Hurdles)),
            L(false, C(ChunkRsc.Hurdles), C(ChunkRsc.Flat)),
            L(false, C(ChunkRsc.Bounce, Diff.Medium)),
            L(false, C(ChunkRsc.Flat), C(ChunkRsc.Hurdles, Diff.Medium), C(ChunkRsc.Bounce)),
            L(false, C(ChunkRsc.Party), C(ChunkRsc.Hurdles, Diff.Medium)),
            L(false, C(ChunkRsc.Hurdles, Diff.Medium), C(ChunkRsc.Bounce, Diff.Medium), C(ChunkRsc.Flat)),
            L(false, C(ChunkRsc.Bounce, Diff.Medium), C(ChunkRsc.Hurdles, Diff.Hard)),
            L(false, C(ChunkRsc.Hurdles, Diff.Hard), C(ChunkRsc.Party), C(ChunkRsc.Bounce, Diff.Medium)),
            L(true, C(ChunkRsc.Hurdles, Diff.Hard), C(ChunkRsc.Bounce, Diff.Hard), C(ChunkRsc.Hurdles, Diff.Hard)),
            L(false, C(ChunkRsc.Flat))
        };
    }

    private static CC C(ChunkRsc rsc, Diff dif = Diff.Easy) { return new CC(rsc, dif); }

    private static CL L(bool milestone, params CC[] chunks)
    {
        CC[] all = new CC[chunks.Length + 2];
        all[0] = C(ChunkRsc.ChallengeStart);
        chunks.CopyTo(all, 1);
        all[all.Length - 1] = C(ChunkRsc.ChallengeGoal);
        return new CL(milestone, all);
    }

    /// <summary>
    /// Loads the progress and, once, resets the chunk stream whenever a run starts or restarts.
    /// </summary>
    public static void Init()
    {
        LevelId = Settings.Load(KeyLevel, 0);
        ChallengeId = LevelId + 1;
        ChunkId = ChunkInit;
        if (ResetOnPlay != null)
            return;
        ResetOnPlay = ResetChunk;
        ResetOnRestart = ResetChunk;
        EventManager.OnPlay += ResetOnPlay;
        EventManager.OnRestart += ResetOnRestart;
    }

    private static void ResetChunk()
    {
        ChunkId = ChunkInit;
        Ended = false;
    }

    /// <summary>
    /// Past the table the last level repeats, so its start ends the run.
    /// </summary>
    private static CL At(int levelId)
    {
        return Levels[Math.Min(levelId, Levels.Length - 1)];
    }

    /// <summary>
    /// The logical level the player has reached, counting from 1.
    /// </summary>
    public static int GetProgress()
    {
        return Math.Min(ChallengeId, Levels.Length);
    }

    /// <summary>
    /// The current level's chunks in order, then the next level's.
    /// </summary>
    public static ChunkRsc NextChunk()
    {
        int lvl = LevelId, id = ++ChunkId;
        while (id >= At(lvl).Chunks.Length)
            id -= At(lvl++).Chunks.Length;
        ChunkDif = At(lvl).Chunks[id].Dif;
        return At(lvl).Chunks[id].Rsc;
    }

    /// <summary>
    /// Shows the level card.
    /// </summary>
    public static void LevelStart()
    {
        EventManager.FireChallenge(new ChallengeEventArgs(Chal.Start, ChallengeId));
    }

    /// <summary>
    /// Saves the next level as reached, reports the milestone and celebrates the level won.
    /// </summary>
    public static void LevelCompleted()
    {
        CL done = At(LevelId);
        int logical = ChallengeId;
        ChunkId -= done.Chunks.Length;
        LevelId = Math.Min(LevelId + 1, Levels.Length);
        ChallengeId = LevelId + 1;
        Settings.Save(KeyLevel, LevelId);
        if (done.Milestone)
            SocialManager.ReportAchievement(AchMilestone, 100.0, false);
        EventManager.FireChallenge(new ChallengeEventArgs(Chal.Complete, logical));
        EventManager.FireVictory();
    }

    /// <summary>
    /// The challenge is over: the run ends.
    /// </summary>
    public static void LevelEnd()
    {
        Ended = true;
        Player.ForceKnockout(KoReason);
    }
}
