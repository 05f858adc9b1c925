/*
 * These tests cover scream mode, where the microphone level decides how fast the player runs.
 * ScreamRun chooses the mode through the main and mode menus, starts a run with a tap and closes
 * the tutorial modal, then returns a Play that the caller disposes. Metres sets a microphone level
 * and measures the distance run in the following second. Engine.SetMicrophone decides whether a
 * microphone exists, and the Android tests set Permit.RecordAudio and answer the permission prompt
 * with the permit commands.
 */
using Plugins.Android.PermissionPlease;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Scream mode: the microphone drives the run; Android asks for its permission first.</summary>
    public class ScreamTests
    {
        /// <summary>Scream mode chosen, a run started and its tutorial message closed, the microphone silent.</summary>
        static Play ScreamRun(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, bool mic = true)
        {
            var play = new Play(platform);
            // The microphone must be present or absent before the menus run, so the mode starts
            // with that state.
            Engine.SetMicrophone(mic);
            play.ToMain().Do("call MainMenu.ClkMode", "wait 1", "call ModeMenu.ClkScream", "wait 1");
            // The mode switch is confirmed before the run starts; it holds even when no microphone
            // exists.
            Assert.Equal(GameMode.Scream, Settings.Mode);
            // A short tap starts the run, and the tutorial's modal message is closed so it does
            // not hold the game.
            play.Do("touch down", "wait 0.2", "touch up", "wait 2", "call ModalMsgMenu.Deactivate", "wait 1");
            return play;
        }

        /// <summary>How far the player runs in a second at that microphone level.</summary>
        static float Metres(Play play, string level)
        {
            // The 0.2 s wait lets the player respond to the new level before the starting x is
            // sampled.
            play.Do("mic " + level, "wait 0.2");
            float x = GameObject.FindWithTag("Player").transform.position.x;
            play.Do("wait 1");
            return GameObject.FindWithTag("Player").transform.position.x - x;
        }

        [Fact]
        public void MicrophoneLevelRunsThePlayerSlowlyNormallyOrNotAtAll()
        {
            using (var play = ScreamRun())
            {
                Assert.True(Scream.IsRecording);
                Assert.Contains("Tutorial(Clone)", play.Screen());
                // At the lowest level the player does not move, and the tutorial stays on screen.
                Assert.Equal(0f, Metres(play, "0.005"), 2);
                Assert.Contains("Tutorial(Clone)", play.Screen());
                float slow = Metres(play, "0.03");
                // Once the player has actually run, the tutorial is gone.
                Assert.DoesNotContain("Tutorial(Clone)", play.Screen());
                float normal = Metres(play, "0.2");
                // The slow speed must be above 0.1 m/s but at most three quarters of the normal
                // speed.
                Assert.InRange(slow, 0.1f, normal * 0.75f);
                Assert.Contains("Volume=0.2", play.Screen());

                // The slider doubles the sensitivity: the slow level now runs normally.
                play.Do("set GameMenu.SldScream 2");
                // With the slider at 2, the slow level must run within 10% of the normal speed.
                Assert.InRange(Metres(play, "0.03"), normal * 0.9f, normal * 1.1f);
                Assert.Contains("Sensitivity=2", play.Screen());
                play.Do("set GameMenu.SldScream 1", "pause on");
            }
        }

        [Fact]
        public void MicrophoneIsReleasedOnPauseAndGameOver()
        {
            using (var play = ScreamRun())
            {
                play.Do("pause on", "wait 1");
                Assert.False(Scream.IsRecording);
                play.Do("pause off", "wait 1");
                Assert.True(Scream.IsRecording);
                play.Do("call PauseMenu.ClkUnpause", "wait 1");
                // A forced knockout leads either to the revive menu or to game over within 15 s.
                Player.ForceKnockout("test");
                Assert.True(play.Until(() => Engine.Find<ReviveMenu>() != null || Engine.Find<GameOverMenu>() != null, 15f), play.Log.ToString());
                // If revive is offered, it is declined so the run goes on to game over.
                if (Engine.Find<ReviveMenu>() != null) play.Do("call ReviveMenu.Deactivate");
                // The microphone must be released within 10 s of the run ending.
                Assert.True(play.Until(() => !Scream.IsRecording, 10f), play.Log.ToString());
            }
        }

        [Fact]
        public void WithoutMicrophoneScreamModeNeverRuns()
        {
            using (var play = ScreamRun(mic: false))
            {
                Assert.False(Scream.IsRecording);
                Assert.Equal(0f, Metres(play, "0.2"), 2);
            }
        }

        [Fact]
        public void AndroidStartsScreamModeOnlyOnceTheMicrophoneIsGranted()
        {
            // The private setter is reached by reflection so that the permission starts out
            // denied, whatever earlier tests left.
            typeof(Permit).GetProperty("RecordAudio").SetValue(null, false);
            using (var play = new Play(RuntimePlatform.Android))
            {
                // The prompt is set to deny before the scream button is clicked.
                play.ToMain().Do("call MainMenu.ClkMode", "wait 1", "permit deny", "call ModeMenu.ClkScream", "wait 1");
                Assert.False(Permit.RecordAudio);
                // A denial leaves the mode at Endless and the mode menu open.
                Assert.Equal(GameMode.Endless, Settings.Mode);
                Assert.NotNull(Engine.Find<ModeMenu>());
                // Once the prompt is granted, the same click switches the mode and closes the
                // menu.
                play.Do("permit grant", "call ModeMenu.ClkScream", "wait 1");
                Assert.True(Permit.RecordAudio);
                Assert.Equal(GameMode.Scream, Settings.Mode);
                Assert.Null(Engine.Find<ModeMenu>());
            }
            // The prompt's answer is put back to true after the test.
            PermissionPlease.Answer = true;
        }

        [Fact]
        public void DemoListsAButtonPerPermission()
        {
            using (var play = new Play(RuntimePlatform.Android))
            {
                play.Do("scene Demo", "wait 1");
                string screen = play.Screen();
                // Every AndroidPermission value must have a button whose label is the value's
                // name, in the screen dump's indented form.
                foreach (var permission in System.Enum.GetValues<PermissionPlease.AndroidPermission>())
                    Assert.Contains("BtnPermission(Clone): [button]\n    Label: \"" + permission + "\"", screen);
            }
        }
    }
}
