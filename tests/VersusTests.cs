/*
 * Drives versus matches through a scripted Play session and checks the results through screen
 * text, coin totals and win stats. Each test starts at the main menu and funds Coins with antes.
 * It then reaches the matched card through ToCard or the running match through ToMatch, and
 * scripts the remote player's moves, score and departure. Each Play is disposed by its using block
 * when the test ends.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Versus mode against the remote player the host acts for.</summary>
    public class VersusTests
    {
        /// <summary>From the main menu to the matched card at a stake, Bob joining.</summary>
        static void ToCard(Play play, int stake)
        {
            // The ante command takes an index into Versus.Antes, not an amount, and Bob joins only
            // after the ante is chosen.
            play.Do("call MainMenu.ClkMode", "wait 1", "call ModeMenu.ClkVersus", "wait 1", "touch down", "wait 0.1", "touch up", "wait 1",
                "call AnteMenu.BtnAnte " + stake, "wait 1", "remote join Bob");
        }

        /// <summary>From the main menu to the match's start at a stake, Bob joining and making his puppet.</summary>
        static void ToMatch(Play play, int stake)
        {
            ToCard(play, stake);
            // Polls up to six seconds for the match to start; on timeout the session log becomes
            // the failure message.
            Assert.True(play.Until(() => Versus.Active, 6f), play.Log.ToString());
            // The puppet is spawned only once Versus is active, so ToMatch depends on ToCard
            // having succeeded.
            play.Do("remote spawn PlayerNet 0 false", "wait 1");
        }

        [Fact]
        public void MatchEndsInResultCoinShowerAndGameOver()
        {
            using (var play = new Play())
            {
                play.ToMain();
                Coins.Add(Versus.Antes[1]);
                play.Do("call MainMenu.ClkMode", "wait 1", "call ModeMenu.ClkVersus", "wait 1", "touch down", "wait 0.1", "touch up", "wait 1");
                string ante = play.Screen();
                // With exactly Antes[1] coins, the screen is expected to show stake 1 as enabled
                // and stake 2 as disabled.
                Assert.Contains("BtnAnte1: [button]", ante);
                Assert.Contains("BtnAnte2: [button, disabled]", ante);

                ToMatch(play, 1);
                // Paying the stake empties the coins, and the pot holds both players' antes, e.g.
                // 2 × Antes[1].
                Assert.Equal(0, Coins.Total);
                Assert.Equal(2 * Versus.Antes[1], Versus.CurrPot);
                play.Do("remote pos 6 0 0", "touch down", "wait 3");
                // After three seconds the remote puppet is expected near the x = 6 it was sent to.
                Assert.InRange(GameObject.FindWithTag("PlrNetRemote").transform.position.x, 5.5f, 6f);
                Assert.Contains("TxtOpponent: \"5\"", play.Screen());

                // The remote ragdoll and score bring up the timer menu, which is expected to give
                // way to the result within seven seconds.
                play.Do("remote rpc SetRagdoll true", "remote rpc VsScore 1", "wait 1");
                Assert.Contains("VsTimerMenu", play.Screen());
                play.Do("wait 7");
                string result = play.Screen();
                Assert.Contains("TxtResult: \"You win!\"", result);
                Assert.DoesNotContain("VsTimerMenu", result);
                Assert.Equal(1, Stats.TotalVsWin);
                play.Do("wait 5");
                Assert.Contains("GameOverMenu", play.Screen());

                int coins = Coins.Total;
                Assert.True(coins >= Versus.CurrPot, "the pot is won");
                // Resetting the engine and pointing it back at the same data directory checks that
                // the won coins were persisted.
                Engine.Reset();
                Engine.DataPath = play.DataDir;
                Assert.Equal(coins, Coins.Total);
            }
        }

        [Fact]
        public void TimerEndsInForcedKnockoutAndLoss()
        {
            using (var play = new Play())
            {
                play.ToMain();
                Coins.Add(Versus.Antes[0]);
                ToMatch(play, 0);
                // The timer is expected to read 0 at 5.5 seconds, with the knockout shown only
                // about a second later.
                play.Do("remote rpc VsScore 2", "wait 5.5");
                Assert.Contains("TxtTimer: \"0\"", play.Screen());
                Assert.DoesNotContain("KnockoutMenu", play.Screen());
                play.Do("wait 1");
                string result = play.Screen();
                Assert.Contains("KnockoutMenu", result);
                Assert.Contains("TxtResult: \"You lose\"", result);
                play.Do("wait 2");
                Assert.Contains("GameOverMenu", play.Screen());
                Assert.Equal(0, Coins.Total);
                Assert.Equal(0, Stats.TotalVsWin);
            }
        }

        [Fact]
        public void EqualScoresDrawHalfThePotAndLeavingMidMatchIsADisconnect()
        {
            using (var play = new Play())
            {
                play.ToMain();
                // Two antes are funded so one is still left after the first stake for the second
                // match.
                Coins.Add(2 * Versus.Antes[0]);
                ToMatch(play, 0);
                Player.ForceKnockout("Test");
                play.Do("wait 1", "remote rpc VsScore 0", "wait 1");
                Assert.Contains("TxtResult: \"Draw\"", play.Screen());
                play.Do("wait 5");
                // Half the pot returns one ante: 2a − a + 2a/2 = 2a.
                Assert.Equal(2 * Versus.Antes[0], Coins.Total);
                Assert.Null(GameObject.FindWithTag("PlrNetRemote"));

                // Restarting after Bob leaves is expected to end the versus, and ToMatch then
                // spends the remaining ante.
                play.Do("remote leave", "call GameOverMenu.ClkRestart", "wait 2");
                Assert.False(Versus.Active);
                ToMatch(play, 0);
                play.Do("touch down", "wait 3", "remote leave", "wait 1");
                Assert.Contains("TxtResult: \"You lose\"", play.Screen());
                Assert.Null(GameObject.FindWithTag("PlrNetRemote"));
                float x = Play.Player.position.x;
                string after = play.Do("wait 8").Screen();
                Assert.Contains("GameOverMenu", after);
                Assert.DoesNotContain("KnockoutMenu", after);
                // The local player is expected to stay in place, to one decimal, through the eight
                // seconds after Bob leaves.
                Assert.Equal(x, Play.Player.position.x, 1);
                Assert.Equal(0, Stats.TotalVsWin);
            }
        }

        [Fact]
        public void LeavingOnTheMatchedCardEndsTheVersusWithoutAMatch()
        {
            using (var play = new Play())
            {
                play.ToMain();
                Coins.Add(Versus.Antes[0]);
                ToCard(play, 0);
                Assert.True(play.Until(() => Engine.Find<MatchedMenu>() != null, 3f), play.Log.ToString());
                play.Do("remote leave", "wait 6");
                Assert.False(Versus.Active);
                // Without a match the ante is returned and the main menu is shown again.
                Assert.Equal(Versus.Antes[0], Coins.Total);
                Assert.Contains("menus: MainMenu", play.Screen());
            }
        }
    }
}
