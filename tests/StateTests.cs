/*
 * These tests cover the game's state: what the main menu shows, what survives a restart, how
 * shields are spent, the daily quest cycle, and difficulty. The restart tests call Engine.Reset
 * and then create a second Play on the first one's DataDir, so only saved data carries over. The
 * quest test clears the private static LastActivation by reflection and runs against a TimeServer.
 * The difficulty test moves the player to set distances and checks the random draws, then walks
 * the Challenge level table.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Crystal;
using Example;
using Notifications;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The game's state: the main menu, what a restart keeps, shields, the daily quest, difficulty.</summary>
    public class StateTests
    {
        [Fact]
        public void MainMenuShowsModeScoreAvatarAndPromos()
        {
            using (var play = new Play())
            {
                // A fresh play shows endless mode, a high score of 0, the first of four avatars
                // and the promo text.
                string screen = play.ToMain().Screen();
                foreach (string shown in new[] { "<ModeEndless>", "\"High score: 0\"", "AvatarName: \"Robo\"", "AvatarCount: \"1/4\"", "TxtPromo: \"2\"" })
                    Assert.Contains(shown, screen);
                Assert.DoesNotContain("BtnInfo", screen);
                // An avatar with info shows the info button instead of the promos.
                Avatars.SetIdx(3);
                Avatars.FireNewSelection();
                Engine.Step();
                screen = play.Screen();
                Assert.Contains("BtnInfo", screen);
                Assert.DoesNotContain("BtnPromo", screen);
                // Its info names the store of the platform: desktops take the iOS link.
                Assert.Contains("https://store.example/ios/gizmo", play.Do("call MainMenu.ClkInfo", "wait 0.5").Screen());
                Engine.Platform = RuntimePlatform.Android;
                Assert.Contains("https://store.example/android/gizmo", play.Do("call ModalMsgMenu.Deactivate", "call MainMenu.ClkInfo", "wait 0.5").Screen());
            }
        }

        [Fact]
        public void ARestartKeepsCoinsShieldsModeSettingsAndUnlocks()
        {
            using (var first = new Play())
            {
                // The coin shower and a shower of 2 shields set the coin and shield totals that
                // the second play must reload.
                first.ToMain().Do("call MainMenu.ClkMode", "wait 0.5", "call ModeMenu.ClkScream", "call DebugShower.ClkCoinShower");
                EventManager.FireShieldShower(new ShieldShowerEventArgs(2));
                Settings.SetMuteSfx(true);
                Settings.SetHighDetail(false);
                Avatars.SetUnlocks(new[] { 2 });
                // Reset clears the engine's statics, and the second play starts from the first
                // play's data directory.
                Engine.Reset();
                using (var second = new Play(dataDir: first.DataDir))
                {
                    Assert.Contains("<ModeScream>", second.ToMain().Screen());
                    // The expected values are compared as one array: 200 coins, 2 shields, scream
                    // mode, sfx muted, high detail off, unlock 2 owned and unlock 1 not.
                    Assert.Equal(new object[] { 200, 2, GameMode.Scream, true, false, true, false },
                        new object[] { Coins.Total, Shields.Total, Settings.Mode, Settings.GetMuteSfx(), Settings.GetHighDetail(), Avatars.IsUnlockOwned(2), Avatars.IsUnlockOwned(1) });
                    Assert.True(AudioWrap.MuteSfx);
                }
            }
        }

        [Fact]
        public void AConsumedShieldIsSpentAndTheNextHeldAtOnce()
        {
            using (var play = new Play())
            {
                play.ToMain();
                var shield = Play.Player.GetComponent<PlayerShield>();
                Assert.False(shield.ShieldActive);
                // Adding two shields makes a shield active at once.
                Shields.Add(2);
                Assert.True(shield.ShieldActive);
                // Consuming spends one shield; after a step one remains and a shield is active
                // again, and a revive leaves it active.
                shield.Consume(true);
                Engine.Step();
                Assert.Equal(1, Shields.Total);
                Assert.True(shield.ShieldActive);
                EventManager.FireRevive();
                Assert.True(shield.ShieldActive);
                // The second consume spends the last shield, so after the revive the total is 0
                // and no shield is active.
                shield.Consume(true);
                Engine.Step();
                EventManager.FireRevive();
                Assert.Equal(0, Shields.Total);
                Assert.False(shield.ShieldActive);
            }
        }

        [Fact]
        public void AQuestIsPlayedClaimedAndCoolsDown()
        {
            using (var play = new Play())
            {
                void Complete()
                {
                    // Quests are cleared and redrawn until the jump quest comes up; ten jumps must
                    // then complete it.
                    while (QuestTracker.TextKey != "QJump")
                    {
                        QuestTracker.Clear();
                        QuestTracker.Refresh();
                    }
                    for (int i = 0; i < 10; i++) EventManager.FireJump();
                    Assert.True(QuestTracker.IsComplete());
                }
                play.ToMain();
                Complete();
                // Pending notifications are cleared so that only those scheduled by the claim are
                // counted.
                LocalNotifications.Pending.Clear();

                EventManager.FireGameOver();
                // Game over shows the quest, and the click claims its reward.
                play.Do("wait 0.5", "call Quest.Click", "wait 1.5");
                Assert.Equal(QuestTracker.RewardAmt, Coins.Total);
                Assert.Equal(1, Stats.TotalQuest);
                Assert.False(QuestTracker.IsActive());
                // Right after the claim, the countdown reads just under three hours.
                Assert.Contains("Next quest in 2h 59m", play.Screen());
                Assert.False(Quest.IsAvailable());
                // A notification is expected only when the local time of day falls between 05:00
                // and 18:00.
                bool window = Util.IsInRange(DateTime.Now.TimeOfDay, new TimeSpan(5, 0, 0), new TimeSpan(18, 0, 0));
                Assert.Equal(window ? 1 : 0, LocalNotifications.Pending.Count);

                // After a restart (the quest's statics unset) with the server's time, a quest completed
                // in the cooldown shows the countdown from the saved activation.
                Engine.Reset();
                // The private static is reset to its default, so the cooldown must come from the
                // saved activation.
                typeof(Quest).GetField("LastActivation", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, default(DateTime));
                Assert.True(TimeServer.Server.Start());
                Settings.TimeServerAddr = TimeServer.Server.Address;
                try
                {
                    using (var again = new Play(dataDir: play.DataDir))
                    {
                        again.ToMain();
                        // SpinUntil waits up to 10 s for the settings to switch to the server's
                        // time.
                        Assert.True(SpinWait.SpinUntil(Settings.IsServerTime, 10000));
                        Complete();
                        EventManager.FireGameOver();
                        Assert.Contains("Next quest in ", again.Do("wait 1.5").Screen());
                    }
                }
                finally { Settings.TimeServerAddr = null; }
            }
        }

        [Fact]
        public void DifficultyRisesWithDistanceAndItsDrawsStayInRange()
        {
            using (var play = new Play())
            {
                play.ToMain();
                // Distances of 0, 200 and 500 must map to Easy, Medium and Hard.
                foreach (var (x, diff) in new[] { (0f, Diff.Easy), (200f, Diff.Medium), (500f, Diff.Hard) })
                {
                    Play.Player.position = new Vector3(x, 0f, 0f);
                    Assert.Equal(diff, Difficulty.Curr);
                    float low = 0f, high = 0f;
                    for (int i = 0; i < 300; i++)
                    {
                        // The integer draws between 2 and 5 must land in 2..4, and the float draw
                        // in [2, 5).
                        int l = Difficulty.RandLow(2, 5), h = Difficulty.RandHigh(2, 5);
                        float f = Difficulty.RandLow(2f, 5f);
                        Assert.InRange(l, 2, 4);
                        Assert.InRange(h, 2, 4);
                        Assert.True(f >= 2f && f < 5f);
                        low += l;
                        high += h;
                    }
                    // Over 300 draws, RandLow must total less than RandHigh at every difficulty.
                    Assert.True(low < high);
                }
                // In Challenge mode the level table gives the difficulty of each chunk handed on, wherever the player is.
                play.Do("call MainMenu.ClkMode", "wait 0.5", "call ModeMenu.ClkChallenge", "wait 0.5");
                // After Init, each NextChunk call must set Difficulty.Curr to the next chunk's Dif
                // in table order.
                Challenge.Init();
                var table = Challenge.Levels.SelectMany(l => l.Chunks).ToArray();
                Assert.Equal(table.Select(c => c.Dif), table.Select(_ => { Challenge.NextChunk(); return Difficulty.Curr; }));
            }
        }
    }
}
