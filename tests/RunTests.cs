/*
 * Each test drives a run through the Play harness and checks its effects on the player, the
 * counters, the screen dump and the engine's object list. A test starts a run, places trigger
 * components, pickups or obstacles next to the player, advances time with Do or Until, then
 * asserts on Stats, Coins, Shields or the objects present. Spawn and AtPlayer place things
 * relative to Play.Player's current position, so every placement depends on where the earlier
 * steps left the player. Each Play is disposed by its using block.
 */
using System.Linq;
using Crystal;
using Example;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>A run: held touch, score and chunks, triggers, pickups, obstacles and the big ball.</summary>
    public class RunTests
    {
        /// <summary>
        /// Only active objects count, and the match is on the name prefix, so instantiated copies
        /// named like "Confetti(Clone)" are found and deactivated ones are ignored.
        /// </summary>
        static int Count(string name) { return Engine.Objects.Count(g => g.activeInHierarchy && g.name.StartsWith(name)); }

        /// <summary>
        /// The prefab loaded from resources lands at the player's current position plus the offset,
        /// with no rotation; for example, Vector3.right * 2 puts it two units ahead along x.
        /// </summary>
        static GameObject Spawn(string path, Vector3 offset)
        {
            return Object.Instantiate(Util.LoadResourceGO(path), Play.Player.position + offset, Quaternion.identity);
        }

        [Fact]
        public void AHeldTouchRunsScoresAndStreamsTheLevel()
        {
            using (var play = new Play())
            {
                play.StartRun();
                // The baseline is taken right after the run starts, so the later check sees
                // exactly one chunk streamed in by the time the player passes x = 23.
                int chunks = Engine.Objects.Count(g => g.GetComponent<Chunk>() != null);
                // Until reports false on timeout, and the log is passed as the failure message so
                // a stalled run shows what happened.
                Assert.True(play.Until(() => Play.Player.position.x > 23f), play.Log.ToString());
                Assert.Equal(chunks + 1, Engine.Objects.Count(g => g.GetComponent<Chunk>() != null));
                // This is a prefix match on the score text, so any score beginning with 2 passes.
                Assert.Contains("TxtScore: \"2", play.Screen());
                // Releasing the held touch and waiting half a second lets the player stop before
                // its x is sampled.
                play.Do("touch up", "wait 0.5");
                float x = Play.Player.position.x;
                play.Do("wait 1");
                // The comparison is to two decimal places: with no touch held, the player must not
                // move over a whole second.
                Assert.Equal(x, Play.Player.position.x, 2);
            }
        }

        [Fact]
        public void ATriggerActsOnceAndAReviveTriggerRearms()
        {
            using (var play = new Play())
            {
                // The touch is released first so the player stays put while triggers are placed
                // one unit above it.
                play.StartRun().Do("touch up", "wait 0.5");
                Play.AtPlayer<JumpTrigger>(Vector3.up);
                play.Do("wait 2");
                // The player's position is recorded where the revive-position trigger is placed,
                // so the teleport below can be checked against it.
                Play.AtPlayer<RevivePosTrigger>(Vector3.up);
                Vector3 pos = Play.Player.position;
                play.Do("wait 2");
                // After two seconds inside the jump trigger, only one jump is counted, which shows
                // the trigger acts once.
                Assert.Equal(1, Stats.TotalJump);
                // After the revive, the player is moved five units out of the trigger and back in;
                // the second jump counted shows that the revive rearmed it.
                EventManager.FireRevive();
                Play.Player.position += Vector3.right * 5f;
                play.Do("wait 0.1");
                Play.Player.position -= Vector3.right * 5f;
                play.Do("wait 0.5");
                Assert.Equal(2, Stats.TotalJump);
                Play.Player.position += Vector3.right * 3f;
                // The player is shifted 3 units, and the teleport must bring it back to the x
                // recorded at the revive-position trigger.
                EventManager.FireTeleport();
                Assert.Equal(pos.x, Play.Player.position.x, 2);
            }
        }

        [Fact]
        public void EachTriggerKindActsOnThePlayer()
        {
            // The Android platform with an authenticated social session is used so that an
            // achievement reported by a trigger shows up in the log.
            using (var play = new Play(RuntimePlatform.Android))
            {
                play.StartRun().Do("touch up", "wait 0.5");
                SocialManager.Authenticate();
                Transform here = Play.Player;
                // Set assigns the named fields on the placed trigger: the camera offset for zoom
                // and the action for the player trigger.
                Play.AtPlayer<ZoomTrigger>(Vector3.up).Set("AddOffset", Vector3.up * 2f);
                Play.AtPlayer<PlayerTrigger>(Vector3.up).Set("PlrAction", PlayerAction.Cheer);
                // This AudioNode plays neither on awake nor on start; the confetti and goal
                // triggers get it as their sound and the player's transform as their effect
                // anchor.
                var sound = new GameObject("Sound");
                sound.AddComponent<AudioSource>().playOnAwake = false;
                AudioNode node = sound.AddComponent<AudioNode>();
                node.PlayOnStart = false;
                Play.AtPlayer<ConfettiTrigger>(Vector3.up).Set("AudVfx", node, "TfmVfx", new[] { here });
                Play.AtPlayer<GoalTrigger>(Vector3.up).Set("AudVfx", node, "TfmVfx", new[] { here });
                Play.AtPlayer<ScoreTrigger>(Vector3.up);
                Play.AtPlayer<SpinCycleTrigger>(Vector3.up);
                Play.AtPlayer<LoadTrigger>(Vector3.up);
                // The baseline is taken before LoadTrigger acts, so exactly one more chunk is
                // expected after the 0.2 s wait.
                int chunks = Engine.Objects.Count(g => g.GetComponent<Chunk>() != null);
                play.Do("wait 0.2");
                // The camera's offset, the Cheer animator state, two confetti clones, one coin,
                // one firework trail, the achievement log line and the extra chunk must all be
                // present after 0.2 s.
                Assert.Equal(Vector3.up * 2f, Engine.GetField(Object.FindObjectOfType<PlayerCamera>(), "AddOffset"));
                Assert.Contains("Cheer!", here.GetComponent<Animator>().State);
                Assert.Equal(2, Count("Confetti(Clone)"));
                Assert.Equal(1, Coins.Total);
                Assert.Equal(1, Count("FireworkTrail"));
                Assert.Contains("[social] achievement", play.Log.ToString());
                Assert.Equal(chunks + 1, Engine.Objects.Count(g => g.GetComponent<Chunk>() != null));
                // The single firework is only checked after a further second.
                play.Do("wait 1");
                Assert.Equal(1, Count("FireworkSingle"));

                // The Party chunk is spawned five units ahead only to inspect its contents: a
                // CheerTrigger child with a PlayerTrigger and six ParticleOneshot components among
                // its children.
                Transform party = Spawn("Chunks/Party", Vector3.right * 5f).transform;
                Assert.NotNull(party.Find("CheerTrigger").GetComponent<PlayerTrigger>());
                Assert.Equal(6, party.GetComponentsInChildren<ParticleOneshot>().Length);
            }
        }

        [Fact]
        public void PickupsAddTheirAmountTimesTheMultiplier()
        {
            using (var play = new Play())
            {
                play.StartRun().Do("touch up", "wait 0.5");
                // All three pickups sit one unit above the stopped player, so they are collected
                // during the half-second wait.
                GameObject[] pickups = { Spawn("Pickups/Coin", Vector3.up), Spawn("Pickups/MegaCoin", Vector3.up), Spawn("Pickups/Shield", Vector3.up) };
                play.Do("wait 0.5");
                // The coin and the mega coin together are worth 6 before the multiplier; the
                // shield adds its multiplier once.
                Assert.Equal(6 * Coins.Mult, Coins.Total);
                Assert.Equal(Shields.Mult, Shields.Total);
                Assert.True(Play.Player.GetComponent<PlayerShield>().ShieldActive);
                // Unity's overloaded equality makes destroyed objects compare equal to null, so
                // this checks that every pickup was destroyed on collection.
                Assert.All(pickups, p => Assert.True(p == null));
            }
        }

        [Fact]
        public void AnObstacleKnocksOutUnlessAShieldIsHeld()
        {
            using (var play = new Play())
            {
                // The touch is never released here, so the player keeps running into the crates
                // spawned two units ahead.
                play.StartRun();
                Shields.Add(1);
                GameObject first = Spawn("Obstacles/Crate", Vector3.right * 2f);
                // The first crate is deactivated once the held shield absorbs it; the shield count
                // falls to 0 and the player stays upright.
                Assert.True(play.Until(() => !first.activeSelf, 3f));
                Assert.Equal(0, Shields.Total);
                Assert.False(Play.Player.GetComponent<PlayerRagdoll>().IsRagdolled);
                // The second crate meets no shield, so it knocks the player out and opens the
                // knockout menu.
                Spawn("Obstacles/Crate", Vector3.right * 2f);
                Assert.True(play.Until(() => Play.Player.GetComponent<PlayerRagdoll>().IsRagdolled, 3f));
                Assert.NotNull(Engine.Find<KnockoutMenu>());
                PlayerRagdoll ragdoll = Play.Player.GetComponent<PlayerRagdoll>();
                // Torque applied to the ragdoll must give its root body a nonzero angular
                // velocity.
                ragdoll.AddTorque(new Vector3(-20f, -20f, -20f));
                Assert.NotEqual(Vector3.zero, ragdoll.GetRagdollRoot().GetComponent<Rigidbody>().angularVelocity);
                // Only the second crate counts as a knockout.
                Assert.Equal(1, Stats.TotalKO);
            }
        }

        [Fact]
        public void TheBigBallBouncesAGlancingHitAndKnocksOutAHeadOnOne()
        {
            using (var play = new Play())
            {
                play.StartRun().Do("touch up", "wait 0.5");
                Rigidbody body = Play.Player.GetComponent<Rigidbody>();
                GameObject below = Spawn("Chunks/Bounce", Vector3.zero).transform.Find("BigBall").gameObject;
                // Dropping the player 1.5 units above the ball gives a glancing landing, which
                // must throw it upward at more than 1 unit/s without a knockout.
                Play.Player.position = below.transform.position + Vector3.up * 1.5f;
                Assert.True(play.Until(() => body.velocity.y > 1f, 2f));
                Assert.False(Play.Player.GetComponent<PlayerRagdoll>().IsRagdolled);
                // The touch is pressed again so the player runs forward into the ball.
                play.Do("wait 2", "touch down");
                // The player is placed 2 units behind the ball's centre and 1 below it, so it hits
                // the ball head-on.
                Play.Player.position = below.transform.position + new Vector3(-2f, -1f, 0f);
                string source = null;
                // The knockout source is captured through the static event, and the handler is
                // removed in finally so it cannot outlive this test.
                EventManager.KnockoutAction onKnockout = e => source = e.Source;
                EventManager.OnKnockoutDetailed += onKnockout;
                try { Assert.True(play.Until(() => Play.Player.GetComponent<PlayerRagdoll>().IsRagdolled, 3f)); }
                finally { EventManager.OnKnockoutDetailed -= onKnockout; }
                Assert.Equal("bigball", source);
            }
        }
    }
}
