#region

using UnityEngine;

#endregion

///     has all challenge logic
public static partial class Challenge
{
    /// <summary>
    /// Starts at ChunkInit, so it begins in the initial state until something assigns a real chunk.
    /// </summary>
    private static int ChunkId = ChunkInit;

    /// <summary>
    ///     current level
    /// </summary>
    private static CL Level { get { return Levels[LevelId]; } }

    /// <summary>
    ///     level id
    /// </summary>
    public static int LevelId { get; private set; }

    /// <summary>
    ///     is battle challenge completed
    /// </summary>
    public static bool Completed { get { return LevelId >= Levels.Length; } }

    /// <summary>
    ///     battle challenge
    /// </summary>
    public static int ChallengeId { get; private set; }

    /// <summary>
    ///     every challenge battle
    /// </summary>
    public static CL[] Levels { get; private set; }

    /// <summary>
    ///     award achievement size counting from 1 going forward
    /// </summary>
    public const int Milestone = 10;

    /// <summary>
    /// Marker value for ChunkId before any chunk is set.
    /// </summary>
    private const int ChunkInit = -1;
    /// <summary>
    /// Reason string naming the end of a challenge.
    /// </summary>
    private const string KoReason = "ChallengeEnd";
    private static EventManager.GenericAction ResetOnPlay;
    private static EventManager.GenericAction ResetOnRestart;
}
