/*
 * Drives Play sessions and checks how the sound follows pause, per-category mute and time scale,
 * and which camera the printed screen names from the menu through intro and run to knockout and
 * prize.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>What the player hears and which camera shows the game.</summary>
    public class AudioAndCameraTests
    {
        /// <summary>
        /// Picks the screen's first line starting with "camera: ", such as "camera: PlayerCamera
        /// (bloom)"; First throws if no such line is printed.
        /// </summary>
        static string Camera(Play play) { return play.Screen().Split('\n').First(l => l.StartsWith("camera: ")).Trim(); }

        [Fact]
        public void AudioMutesPerCategoryPausesWithTheGameAndFollowsTheTimeScale()
        {
            using (var play = new Play())
            {
                play.StartRun().Do("wait 3");
                AudioSource music = Play.Music;
                Settings.SetMuteSfx(true);
                // Only log text written from here on is searched, so sounds from the run's start
                // cannot match.
                int from = play.Log.ToString().Length;
                play.Do("call GameMenu.ClkPause", "wait 0.5");
                Assert.DoesNotContain(" plays ", play.Log.ToString().Substring(from));
                // Muting effects leaves the music's volume at 1, while pausing stops the music.
                Assert.Equal(1f, music.volume);
                Assert.False(music.isPlaying);
                play.Do("call PauseMenu.ClkUnpause", "wait 0.5");
                Assert.True(music.isPlaying);
                Settings.SetMuteSfx(false);
                play.Do("call GameMenu.ClkPause", "wait 0.5");
                // With effects unmuted, the same click logs the pause button's sound.
                Assert.Contains("BtnPause plays ButtonUp", play.Log.ToString());
                play.Do("call PauseMenu.ClkUnpause", "wait 0.5");
                EventManager.FireTimeScale(new TimeScaleEventArgs(1f, 0.5f));
                // The pitch follows the new time scale of 0.5, compared to three decimal places.
                Assert.Equal(0.5f, music.pitch, 3);
            }
        }

        [Fact]
        public void CamerasTakeTheScreenInTurn()
        {
            using (var play = new Play())
            {
                Assert.Equal("camera: MainMenuCamera (bloom)", Camera(play.ToMain()));
                play.Do("touch down", "wait 1");
                Assert.Equal("camera: IntroCamera (bloom)", Camera(play));
                Transform intro = Engine.Find<IntroCamera>().transform, rig = intro.parent.Find("IntroAnim");
                Assert.Equal(rig.position, intro.position);
                play.Do("wait 1.5");
                Assert.Equal("camera: IntroCamera (bloom)", Camera(play));
                // To within one degree, the intro camera looks straight at the player.
                Assert.Equal(0f, Vector3.Angle(intro.rotation * Vector3.forward, Play.Player.position - intro.position), 1);
                play.Do("wait 1", "call ModalMsgMenu.Deactivate");
                Assert.Equal("camera: PlayerCamera (bloom)", Camera(play));
                Player.ForceKnockout("test");
                play.Do("wait 3.5");
                Assert.Equal("camera: KnockoutCamera (bloom)", Camera(play));
                Coins.Add(500);
                EventManager.FirePrize(new PrizeEventArgs(true));
                play.Do("wait 0.5");
                Assert.Equal("camera: PrizeCamera (bloom)", Camera(play));
            }
        }
    }
}
