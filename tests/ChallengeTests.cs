/*
 * Drives challenge mode through the test harness and checks the visible level cards, the order in
 * which chunks are laid, the saved progress and the knockout on the last level. Each test opens a
 * Play, which resets the engine when disposed. The tests then steer the menus with command strings
 * or call Challenge directly. Expected chunks come from Challenge.Levels rather than fixed lists,
 * so the checks follow whatever levels are defined.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Challenge mode: level cards, the level stream, progress, the milestone and the end.</summary>
    public class ChallengeTests
    {
        /// <summary>
        /// Looks up the named field through Engine.GetField. The field must hold a Component whose
        /// object carries a Text, or the cast fails.
        /// </summary>
        static string Text(ChallengeMenu m, string field) { return ((Component)Engine.GetField(m, field)).GetComponent<Text>().text; }

        /// <summary>Every open card, oldest first, as "level status".</summary>
        static string[] Cards()
        {
            // Cards come in Engine.Behaviours order, each as one string such as "Level 1 Start!",
            // which the tests match whole.
            return Engine.Behaviours.OfType<ChallengeMenu>().Select(m => Text(m, "TxtLevel") + " " + Text(m, "TxtStatus")).ToArray();
        }

        /// <summary>
        /// Level indexes are zero-based, so Chunks(1) belongs to the level whose card reads "Level
        /// 2".
        /// </summary>
        static ChunkRsc[] Chunks(int level) { return Challenge.Levels[level].Chunks.Select(c => c.Rsc).ToArray(); }

        static Play ToChallenge(Play play)
        {
            // The touch is held four seconds to start the run, and the last call dismisses the
            // modal message that opens it.
            return play.ToMain().Do("call MainMenu.ClkMode", "wait 1", "call ModeMenu.ClkChallenge", "wait 1", "touch down", "wait 4", "call ModalMsgMenu.Deactivate");
        }

        [Fact]
        public void ChallengeRunShowsTheCardsLaysTheNextLevelAndKeepsTheProgress()
        {
            using (var play = new Play())
            {
                ToChallenge(play);
                Assert.True(play.Until(() => Cards().Contains("Level 1 Start!"), 15f), play.Log.ToString());
                Assert.True(play.Until(() => Cards().Contains("Level 1 Level complete!"), 30f), play.Log.ToString());
                Assert.True(play.Until(() => Cards().Contains("Level 2 Start!"), 10f), play.Log.ToString());
                // Once level 2 starts, the screen already lists the second chunk of level index 1
                // after the goal and start pieces, so the stream has been laid ahead.
                Assert.Contains("ChallengeGoal, ChallengeStart, " + Chunks(1)[1], play.Screen());
                // A given data folder is not deleted when this Play is disposed, so this start
                // reads the saved progress and the main menu shows Level 2.
                using (var again = new Play(dataDir: play.DataDir))
                {
                    again.ToMain();
                    Assert.Contains("TxtMode: \"Level 2\"", again.Screen());
                    EventManager.FireStats();
                    Assert.Contains("Challenge - Level 2", again.Do("wait 1").Screen());
                }
            }
        }

        /// <summary>The stream runs ahead into the next level before the goal is reached, and starts over with each run.</summary>
        [Fact]
        public void NextChunkRunsIntoTheNextLevelAcrossItsCompletion()
        {
            using (new Play())
            {
                Challenge.Init();
                // Laying first + 2 chunks runs two pieces into level index 1 without
                // LevelCompleted having been called.
                int first = Chunks(0).Length;
                ChunkRsc[] laid = Enumerable.Range(0, first + 2).Select(_ => Challenge.NextChunk()).ToArray();
                Assert.Equal(Chunks(0).Concat(Chunks(1).Take(2)), laid);
                Assert.Equal(ChunkRsc.ChallengeStart, laid[0]);
                Assert.Equal(ChunkRsc.ChallengeGoal, laid[first - 1]);
                Challenge.LevelCompleted();
                // After the completion the stream resumes where it stopped: the rest of level 1
                // and then the first chunk of level 2, with no repeats.
                int rest = Chunks(1).Length - 2;
                Assert.Equal(Chunks(1).Skip(2).Concat(Chunks(2).Take(1)), Enumerable.Range(0, rest + 1).Select(_ => Challenge.NextChunk()));
                // A restart lays the current level again from its start piece, followed by its
                // second chunk.
                EventManager.FireRestart();
                Assert.Equal(ChunkRsc.ChallengeStart, Challenge.NextChunk());
                Assert.Equal(Chunks(1)[1], Challenge.NextChunk());
            }
        }

        /// <summary>Each completion is saved; the tenth level reports the milestone and its card wears the hard badge.</summary>
        [Fact]
        public void CompletionSavesAndTheTenthLevelIsAMilestone()
        {
            using (var play = new Play())
            {
                play.ToMain();
                Social.localUser.Authenticate(ok => { });
                // Baseline taken first, so only the completions made here are counted.
                int victories = Stats.TotalVictory;
                for (int level = 1; level <= Challenge.Milestone; level++)
                {
                    Challenge.LevelCompleted();
                    ChallengeMenu card = Engine.Behaviours.OfType<ChallengeMenu>().Last();
                    Assert.Equal("Level " + level + " Level complete!", Text(card, "TxtLevel") + " " + Text(card, "TxtStatus"));
                    Assert.Equal(level == Challenge.Milestone, ((Image)Engine.GetField(card, "ImgHard")).enabled);
                    IAchievement[] got = null;
                    // got is read straight after the call, so the callback must already have run.
                    // Exactly one achievement appears only on the milestone level.
                    Social.LoadAchievements(a => got = a);
                    Assert.Equal(level == Challenge.Milestone, got.Length == 1);
                }
                Assert.Equal(victories + Challenge.Milestone, Stats.TotalVictory);
                Challenge.Init();
                // After Milestone saved completions, re-initialising reads back the next level,
                // Milestone + 1.
                Assert.Equal(Challenge.Milestone + 1, Challenge.GetProgress());
            }
        }

        /// <summary>On the last level the start volume ends the run instead of starting the level, with no revive offered.</summary>
        [Fact]
        public void TheLastLevelsStartEndsTheRun()
        {
            string reason = null;
            EventManager.KnockoutAction onKo = e => reason = e.Source;
            // The event is static and outlives the test, so the handler is removed in finally.
            EventManager.OnKnockoutDetailed += onKo;
            try
            {
                using (var play = new Play())
                {
                    Challenge.Init();
                    while (Challenge.LevelId < Challenge.Levels.Length - 1)
                        Challenge.LevelCompleted();
                    // A shield is held so that the missing ReviveMenu later shows the revive is
                    // withheld, not merely unaffordable.
                    Shields.Add(1);
                    ToChallenge(play);
                    Assert.True(play.Until(() => reason != null, 15f), play.Log.ToString());
                    Assert.Equal("ChallengeEnd", reason);
                    Assert.Empty(Cards());
                    Assert.Contains("KnockoutMenu", play.Do("wait 1").Screen());
                    // The loop stops at LevelId = Length − 1, and progress is reported one higher,
                    // as in the milestone test.
                    Assert.Equal(Challenge.Levels.Length, Challenge.GetProgress());
                    Assert.Contains("GameOverMenu", play.Do("wait 3").Screen());
                    Assert.Null(Engine.Find<ReviveMenu>());
                }
            }
            finally
            {
                EventManager.OnKnockoutDetailed -= onKo;
            }
        }
    }
}
