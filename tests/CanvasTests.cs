/*
 * Runs Play sessions against the main canvas and reads the printed screen, the log, Engine lookups
 * and static settings. From these it checks how menus open on their events, close on Escape and
 * keep their choices. Some tests reset the engine and start a second Play on the first one's data
 * directory to check what is kept. Static state that a test changes is put back in a finally
 * block.
 */
using System.Collections.Generic;
using System.Linq;
using Crystal;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The main canvas: menus opened by their events, the back button, pause, modal messages and the wait overlay.</summary>
    public class CanvasTests
    {
        [Fact]
        public void BackClosesTheNewestMenuThenOffersToQuit()
        {
            using (var play = new Play())
            {
                // Mode is opened before Promo, so the first Escape must close Promo, the newer
                // menu, and leave Mode open.
                play.ToMain().Do("call MainMenu.ClkMode", "call MainMenu.ClkPromo", "wait 0.5", "key Escape", "wait 0.5");
                Assert.Null(Engine.Find<PromoMenu>());
                Assert.NotNull(Engine.Find<ModeMenu>());
                play.Do("key Escape", "wait 0.5");
                Assert.Null(Engine.Find<ModeMenu>());
                // With no menu left, Escape brings up the quit menu, and activating that menu asks
                // the engine to quit.
                play.Do("key Escape", "wait 0.5");
                Assert.NotNull(Engine.Find<QuitMenu>());
                play.Do("call QuitMenu.Activate");
                Assert.True(Engine.QuitRequested);
            }
        }

        [Fact]
        public void EachEventOpensItsMenu()
        {
            using (var play = new Play())
            {
                play.ToMain();
                EventManager.FireLanguage();
                EventManager.FireStats();
                EventManager.Fire3dTouch();
                EventManager.FireModeMenu();
                EventManager.FireQuitMenu();
                EventManager.FirePromo(new PromoEventArgs(PromoItem.Facebook, PromoItem.Twitter));
                EventManager.FireFeedback(new FeedbackEventArgs(FeedbackState.Open));
                EventManager.FireWait(new WaitEventArgs(true, "Id", "Wait"));
                EventManager.FireCredits();
                // All nine events are fired before the engine runs, so a single half-second run
                // must let every menu open together.
                Engine.Run(0.5f);
                string screen = play.Screen();
                // ModalMsgMenu is expected even though no modal message event is fired here; the
                // credits text is checked in the screen at the end.
                foreach (string menu in new[] { "LanguageMenu", "StatsMenu", "Debug3dTouchMenu", "ModeMenu", "QuitMenu", "PromoMenu", "FeedbackMenu", "WaitMenu", "ModalMsgMenu" })
                    Assert.Contains(menu, screen);
                Assert.Equal(2, Engine.Objects.Count(g => g.activeInHierarchy && g.GetComponent<LocLang>() != null));
                Assert.Equal(2, Engine.Objects.Count(g => g.activeInHierarchy && g.GetComponent<PromoItemMenu>() != null));
                // Screen texts are printed in quotes with line breaks written as a backslash and
                // n, so this matches the start of the stats text; fresh data gives zero jumps and
                // knockouts.
                Assert.Contains("\"Jumps: 0\\nKnockouts: 0", screen);
                Assert.Contains("\"Made by the game's team", screen);
            }
        }

        [Fact]
        public void PauseStopsTimeAndUnpauseRestoresIt()
        {
            using (var play = new Play())
            {
                play.StartRun().Do("call GameMenu.ClkPause", "wait 0.5");
                Assert.True(MainCanvas.IsPaused);
                // A time scale of 0 halts the run, so the player's x does not change over a second
                // of waiting.
                Assert.Equal(0f, Time.timeScale);
                float x = Play.Player.position.x;
                play.Do("wait 1");
                Assert.Equal(x, Play.Player.position.x);
                play.Do("key Escape", "wait 0.5");
                Assert.False(MainCanvas.IsPaused);
                Assert.Equal(1f, Time.timeScale);
                Assert.Null(Engine.Find<PauseMenu>());
                play.Do("pause on");
                Assert.True(MainCanvas.IsPaused);
            }
        }

        [Fact]
        public void ModalShowsKeysOrTextAndTellsItsClosing()
        {
            using (var play = new Play())
            {
                play.ToMain();
                var closed = new List<ModalMsgId>();
                // The handler is kept in a variable so the finally block can take it off the
                // static event, which would otherwise outlive this test.
                EventManager.ModalMsgClosedAction onClosed = e => closed.Add(e.Id);
                EventManager.OnModalMsgClosed += onClosed;
                try
                {
                    // With true, the title and body are keys looked up in the texts, so
                    // TuteMoveTitle shows as How to play.
                    EventManager.FireModalMsg(new ModalMsgEventArgs(true, "TuteMoveTitle", "TuteMove", ModalMsgId.TuteMove));
                    Engine.Run(0.5f);
                    Assert.Contains("\"How to play\"", play.Screen());
                    play.Do("call ModalMsgMenu.Deactivate");
                    // With false, the words are shown as given, so the title key appears
                    // unchanged; this message is built without an id.
                    EventManager.FireModalMsg(new ModalMsgEventArgs(false, "TuteMoveTitle", "Plain words"));
                    Engine.Run(0.5f);
                    Assert.Contains("TxtTitle: \"TuteMoveTitle\"", play.Screen());
                    play.Do("call ModalMsgMenu.Deactivate");
                    // Only the first message's closing is reported; the one built without an id
                    // adds nothing.
                    Assert.Equal(new[] { ModalMsgId.TuteMove }, closed);
                }
                finally { EventManager.OnModalMsgClosed -= onClosed; }
            }
        }

        [Fact]
        public void TheHowToPlayMessageCoversTheHeldFingerUntilClosedThenComesNoMoreInThatMode()
        {
            using (var first = new Play())
            {
                // Holding a touch for four seconds brings up the tutorial and its modal, and the
                // player stays at x -3, to one decimal, while the message is up.
                first.ToMain().Do("touch down", "wait 4");
                string screen = first.Screen();
                Assert.Contains("ModalMsgMenu", screen);
                Assert.Contains("Tutorial(Clone)", screen);
                Assert.Equal(-3f, Play.Player.position.x, 1);
                first.Do("call ModalMsgMenu.Deactivate", "wait 2");
                Assert.DoesNotContain("Tutorial(Clone)", first.Screen());
                // Once the message is closed, two seconds carry the player past x -1.
                Assert.True(Play.Player.position.x > -1f);
                // The message's having been seen is kept in the data, so it does not come again in
                // the second Play.
                Engine.Reset();
                using (var again = new Play(dataDir: first.DataDir))
                {
                    again.ToMain().Do("touch down", "wait 4");
                    Assert.DoesNotContain("ModalMsgMenu", again.Screen());
                    Assert.True(Play.Player.position.x > -1f);
                }
            }
        }

        [Fact]
        public void OptionsSetDetailMuteAndNotificationsAndAllAreKept()
        {
            using (var first = new Play())
            {
                first.ToMain();
                var music = Play.Music;
                EventManager.FireOptions();
                first.Do("wait 0.5", "call OptionsMenu.ClkHighDetail", "call OptionsMenu.ClkMuteMusic", "call OptionsMenu.ClkMuteSfx", "call OptionsMenu.ClkNotifications");
                // Low detail removes (bloom) from the camera line, and muting music sets its
                // volume to 0.
                Assert.DoesNotContain("(bloom)", first.Screen());
                Assert.Equal(0f, music.volume);
                Assert.True(AudioWrap.MuteSfx);
                Engine.Reset();
                using (var again = new Play(dataDir: first.DataDir))
                {
                    again.ToMain();
                    // After the restart on the same data, all four choices hold: no bloom, no
                    // music, each toggle printed checked and notifications off.
                    Assert.DoesNotContain("(bloom)", again.Screen());
                    Assert.False(Play.Music.isPlaying);
                    EventManager.FireOptions();
                    string screen = again.Do("wait 0.5").Screen();
                    foreach (string toggle in new[] { "TglLowDetail", "TglMuteMusic", "TglMuteSfx", "TglNoNotifications" })
                        Assert.Contains(toggle + ": [button] [x]", screen);
                    Assert.False(Settings.GetNotify());
                }
            }
        }

        [Fact]
        public void ALanguageButtonShapesTheTextsOnScreenAndClosesItsMenu()
        {
            using (var play = new Play())
            {
                play.ToMain();
                EventManager.FireOptions();
                play.Do("wait 0.5", "call OptionsMenu.ClkLanguages", "wait 0.5", "tap arSA", "wait 1", "call MainMenu.ClkMode", "wait 0.5");
                Assert.Null(Engine.Find<LanguageMenu>());
                string screen = play.Screen();
                Assert.DoesNotContain("Touch and hold to play", screen);
                foreach (string text in new[] { "TxtTap", "TxtMode", "BtnCredits", "BtnEndless" })
                {
                    // Finds the line of each element; a button's label sits on the line after its
                    // name, so one more line is skipped for Btn names.
                    string line = screen.Split('\n').SkipWhile(l => !l.TrimStart().StartsWith(text + ":")).Skip(text.StartsWith("Btn") ? 1 : 0).First();
                    // U+FE70 to U+FEFF is the Arabic Presentation Forms-B block, so a character
                    // there shows the text was shaped for the Arabic language just chosen.
                    Assert.Contains(line, l => l >= '\uFE70' && l <= '\uFEFF');
                }
            }
        }

        [Fact]
        public void APromoRowOpensItsLinkAndPaysOnceWhenTheAppWasLeft()
        {
            using (var play = new Play())
            {
                play.ToMain().Do("call MainMenu.ClkPromo", "wait 0.5", "call PromoItemMenu.Activate", "wait 1");
                // The first activation opens the row's link but pays nothing, because the app was
                // not left.
                Assert.Contains("[url] opened https://promo.example/web/item0", play.Log.ToString());
                Assert.Equal(0, Coins.Total);
                // Pause on then off stands for leaving the app and coming back, and after three
                // seconds 50 coins are paid.
                play.Do("call PromoMenu.Deactivate", "wait 0.5", "call MainMenu.ClkPromo", "wait 0.5", "call PromoItemMenu.Activate", "pause on", "pause off", "wait 3");
                Assert.Equal(50, Coins.Total);
                Assert.Contains("TxtPromo: \"1\"", play.Do("call PromoMenu.Deactivate", "wait 0.5").Screen());
                // The same row a third time pays nothing more, so the total stays at 50.
                play.Do("call MainMenu.ClkPromo", "wait 0.5", "call PromoItemMenu.Activate", "pause on", "pause off", "wait 3");
                Assert.Equal(50, Coins.Total);
            }
        }

        [Fact]
        public void TheThresholdSliderSetsTheRunPressure()
        {
            using (var play = new Play())
            {
                // RunPressure is static, so the finally block puts back 1 for later tests.
                try
                {
                    // A firm press on the buttons along the foot of the screen tells the pressure's range and starts no run.
                    play.ToMain().Do("touch down 10 10 3", "wait 0.5");
                    EventManager.Fire3dTouch();
                    // Setting the slider to 4 sets both the run pressure and the threshold label.
                    play.Do("wait 0.5", "set Debug3dTouchMenu.SldThreshold 4");
                    Assert.Equal(4f, PlayerControl.RunPressure);
                    Assert.Contains("TxtThreshold: \"4\"", play.Screen());
                    Assert.NotNull(Engine.Find<MainMenu>());
                }
                finally { PlayerControl.RunPressure = 1f; }
            }
        }

        [Fact]
        public void WaitOverlayClosesOnItsOwnIdAfterTheDelay()
        {
            using (var play = new Play())
            {
                play.ToMain();
                EventManager.FireWait(new WaitEventArgs(true, "Mine", "Wait"));
                // Closing with another id leaves the overlay open.
                EventManager.FireWait(new WaitEventArgs(false, "Other"));
                Engine.Run(0.5f);
                Assert.NotNull(Engine.Find<WaitMenu>());
                // The matching id shows FbkDone's text, Report sent, for the 1 second given and
                // then closes: it is present after half a second and gone after one more.
                EventManager.FireWait(new WaitEventArgs(false, "Mine", "FbkDone", 1f));
                Engine.Run(0.5f);
                Assert.Contains("\"Report sent\"", play.Screen());
                Engine.Run(1f);
                Assert.Null(Engine.Find<WaitMenu>());
            }
        }
    }
}
