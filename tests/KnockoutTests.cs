/*
 * Plays runs to a knockout through the harness and checks what follows. The revive can be paid
 * with a shield or a watched video; otherwise the game ends. The tests also cover obstacles
 * respawning after a revive, the prize machine's draws, and uploading the knockout GIF. Most tests
 * call StartRun and ForceKnockout, then wait 3.5 s of frames before acting on the revive or
 * game-over menu. The upload test steps frames against the wall clock through Wall, because the
 * capture and upload finish on threads of their own.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Crystal;
using StandIn;
using UnityEngine;
using UploadService;
using Xunit;

namespace Tests
{
    /// <summary>After a knockout: the revive offer paid with a shield or a video, game over, the prize machine and sharing.</summary>
    public class KnockoutTests
    {
        static bool Ragdolled { get { return Play.Player.GetComponent<PlayerRagdoll>().IsRagdolled; } }

        /// <summary>Frames in step with a thread of the game's that runs in wall-clock time.</summary>
        static bool Wall(Func<bool> condition, int seconds = 30)
        {
            // Unlike Play.Until, the limit is in real seconds, with a 5 ms sleep between frames so
            // background work can advance.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(5))
            {
                if (condition()) return true;
                Engine.Step();
            }
            return false;
        }

        [Fact]
        public void AShieldRevivesAtTheRevivePositionAndASecondKnockoutEndsTheGame()
        {
            using (var play = new Play())
            {
                play.StartRun();
                Revive.SetPos(new Vector3(5f, 0f, 0f));
                // Two shields are added so that one remains after paying.
                Shields.Add(2);
                Player.ForceKnockout("test");
                Assert.True(Ragdolled);
                Assert.NotNull(Engine.Find<KnockoutMenu>());
                play.Do("wait 3.5", "call ReviveMenu.PayShield");
                Assert.True(play.Until(() => !Ragdolled, 1f));
                // The player reappears at the revive position x = 5, checked to zero decimal
                // places.
                Assert.Equal(5f, Play.Player.position.x, 0);
                Assert.True(GameObject.FindWithTag("PlayerCamera").GetComponent<Camera>().enabled);
                Assert.Equal(1, Shields.Total);
                play.Do("wait 1");
                // One second later the player is running again, past x = 6.
                Assert.True(Play.Player.position.x > 6f);
                Player.ForceKnockout("test");
                play.Do("wait 3.5");
                // A second knockout, with a shield still held, goes straight to game over without
                // a revive offer.
                Assert.Null(Engine.Find<ReviveMenu>());
                Assert.NotNull(Engine.Find<GameOverMenu>());
            }
        }

        [Fact]
        public void AReviveClearsRespawningObstaclesWhichComeBackAfterTheirTime()
        {
            using (var play = new Play())
            {
                play.StartRun();
                // A hurdles chunk is placed at x = 300, ahead of the running player.
                GameObject chunk = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ResourceNames.Get(ChunkRsc.Hurdles)), new Vector3(300f, 0f, 0f), Quaternion.identity);
                var spawner = chunk.GetComponentInChildren<SpawnObstacle>();
                // Counts the spawner's pooled obstacles that are currently active.
                int Out() { return spawner.ObjPool.GetAll().Count(g => g.activeSelf); }
                play.Do("touch up", "wait 20");
                Assert.Equal(1, Out());
                int atTeleport = -1;
                // Captures how many obstacles are out at the moment the revive teleports the
                // player.
                EventManager.GenericAction teleported = () => atTeleport = Out();
                EventManager.OnTeleport += teleported;
                try
                {
                    Shields.Add(1);
                    Player.ForceKnockout("test");
                    play.Do("wait 3.5", "call ReviveMenu.PayShield", "wait 0.5");
                    // None are out at the teleport.
                    Assert.Equal(0, atTeleport);
                    // The obstacle is back within 20 s.
                    Assert.True(play.Until(() => Out() == 1, 20f), "the crate comes back after its time");
                }
                finally { EventManager.OnTeleport -= teleported; }
            }
        }

        [Fact]
        public void ClosingTheOfferUnpaidEndsTheGame()
        {
            using (var play = new Play())
            {
                play.StartRun();
                Shields.Add(1);
                Player.ForceKnockout("test");
                // Skipping the knockout menu and closing the offer with Escape leads to game over.
                play.Do("call KnockoutMenu.ClkSkip", "wait 0.5", "key Escape", "wait 1");
                Assert.Null(Engine.Find<ReviveMenu>());
                Assert.NotNull(Engine.Find<GameOverMenu>());
                // The shield is left unspent.
                Assert.Equal(1, Shields.Total);
                play.Do("call GameOverMenu.ClkRestart", "wait 1");
                Assert.NotNull(Engine.Find<MainMenu>());
                // A restart returns to the main menu with the player back at x = −3, checked to
                // one decimal place.
                Assert.Equal(-3f, Play.Player.position.x, 1);
            }
        }

        [Fact]
        public void AVideoRevivesOnlyWhenWatchedToTheEnd()
        {
            using (var play = new Play(RuntimePlatform.Android))
            {
                play.StartRun();
                Player.ForceKnockout("test");
                // Each ad command sets the outcome of the next video. A skipped video and a failed
                // one both leave the offer open.
                play.Do("wait 3.5", "ad skipped", "call ReviveMenu.PayAd", "wait 1");
                Assert.NotNull(Engine.Find<ReviveMenu>());
                play.Do("wait 31", "ad failed", "call ReviveMenu.PayAd", "wait 1");
                Assert.NotNull(Engine.Find<ReviveMenu>());
                play.Do("wait 31", "ad finished", "call ReviveMenu.PayAd", "wait 1");
                Assert.Null(Engine.Find<ReviveMenu>());
                Assert.False(Ragdolled);
                // Only the video watched to the end revives the player and counts one reward.
                Assert.Equal(1, Stats.TotalReward);
            }
        }

        [Fact]
        public void ThePrizeMachineGivesTheFirstAvatarThenARandomOneThenShields()
        {
            using (var play = new Play())
            {
                play.ToMain();
                // 1500 coins pay for three draws at 500 each: 1500 → 1000 → 500 → 0.
                Coins.Add(1500);
                void Draw()
                {
                    EventManager.FirePrize(new PrizeEventArgs(true));
                    play.Do("wait 0.5", "call PrizeMenu.ClkPrize", "wait 3", "call PrizeMenu.ClkDone", "wait 0.5");
                }
                Draw();
                Assert.True(Avatars.IsUnlockOwned(1));
                Assert.Equal("Bolt", Avatars.GetActiveDefinition().Name);
                Assert.Equal(1000, Coins.Total);
                Assert.Contains("AvatarName: \"Bolt\"", play.Screen());

                int seed = 0;
                // Searches for a seed whose first Range over the avatar count returns 3.
                do UnityEngine.Random.InitState(++seed); while (UnityEngine.Random.Range(0, Avatars.GetTotal()) != 3);
                UnityEngine.Random.InitState(seed);
                EventManager.FirePrize(new PrizeEventArgs(true));
                play.Do("wait 0.5");
                // The generator is reseeded just before the click, because the half-second of
                // frames in between may draw from the shared generator.
                UnityEngine.Random.InitState(seed);
                play.Do("call PrizeMenu.ClkPrize", "wait 3", "call PrizeMenu.ClkDone");
                Assert.True(Avatars.IsUnlockOwned(3));
                Assert.Equal(500, Coins.Total);

                Draw();
                // The third draw pays out 2 to 4 shields.
                Assert.InRange(Shields.Total, 2, 4);
                Assert.Equal(0, Coins.Total);
                Assert.Equal("Gizmo", Avatars.GetActiveDefinition().Name);
            }
        }

        [Fact]
        public void TheKnockoutGifIsUploadedAndItsLinkShared()
        {
            using (var play = new Play())
            using (var server = new UploadServer(Path.Combine(play.DataDir, "uploads")))
            {
                // Uploads go to a local server that stores files under the test's data folder.
                Giphy.UploadUrl = server.Url;
                play.StartRun();
                Player.ForceKnockout("test");
                play.Do("wait 3.5", "call GameOverMenu.ClkShare");
                var cap = GameObject.FindWithTag("KnockoutCamera").GetComponent<CaptureAnim>();
                // Waits until the knockout camera's GIF has been written.
                Assert.True(Wall(() => cap.FilePath != null));
                play.Do("wait 0.5", "call ShareMenu.ClkShare");
                Assert.True(Wall(() => !Giphy.IsUploading));
                // One file reaches the server, and the log shows the share line together with the
                // returned link.
                Assert.Single(server.Files);
                Assert.Contains("[share] ", play.Log.ToString());
                Assert.Contains(Giphy.Link, play.Log.ToString());

                play.Do("call ShareMenu.ClkClose", "wait 0.5", "call GameOverMenu.ClkShare", "wait 0.5");
                // On a second share, an address where the upload fails leaves Link null and logs
                // the failure.
                Giphy.UploadUrl = "http://127.0.0.1:9/upload";
                play.Do("call ShareMenu.ClkShare");
                Assert.True(Wall(() => !Giphy.IsUploading));
                Assert.Null(Giphy.Link);
                Assert.Contains("GIF upload failed", play.Log.ToString());
            }
        }
    }
}
