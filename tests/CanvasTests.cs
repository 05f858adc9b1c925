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
                play.ToMain().Do("call MainMenu.ClkMode", "call MainMenu.ClkPromo", "wait 0.5", "key Escape", "wait 0.5");
                Assert.Null(Engine.Find<PromoMenu>());
                Assert.NotNull(Engine.Find<ModeMenu>());
                play.Do("key Escape", "wait 0.5");
                Assert.Null(Engine.Find<ModeMenu>());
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
                Engine.Run(0.5f);
                string screen = play.Screen();
                foreach (string menu in new[] { "LanguageMenu", "StatsMenu", "Debug3dTouchMenu", "ModeMenu", "QuitMenu", "PromoMenu", "FeedbackMenu", "WaitMenu", "ModalMsgMenu" })
                    Assert.Contains(menu, screen);
                Assert.Equal(2, Engine.Objects.Count(g => g.activeInHierarchy && g.GetComponent<LocLang>() != null));
                Assert.Equal(2, Engine.Objects.Count(g => g.activeInHierarchy && g.GetComponent<PromoItemMenu>() != null));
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
                EventManager.ModalMsgClosedAction onClosed = e => closed.Add(e.Id);
                EventManager.OnModalMsgClosed += onClosed;
                try
                {
                    EventManager.FireModalMsg(new ModalMsgEventArgs(true, "TuteMoveTitle", "TuteMove", ModalMsgId.TuteMove));
                    Engine.Run(0.5f);
                    Assert.Contains("\"How to play\"", play.Screen());
                    play.Do("call ModalMsgMenu.Deactivate");
                    EventManager.FireModalMsg(new ModalMsgEventArgs(false, "TuteMoveTitle", "Plain words"));
                    Engine.Run(0.5f);
                    Assert.Contains("TxtTitle: \"TuteMoveTitle\"", play.Screen());
                    play.Do("call ModalMsgMenu.Deactivate");
                    Assert.Equal(new[] { ModalMsgId.TuteMove }, closed);
                }
                finally { EventManager.OnModalMsgClosed -= onClosed; }
            }
        }

        [Fact]
        public void WaitOverlayClosesOnItsOwnIdAfterTheDelay()
        {
            using (var play = new Play())
            {
                play.ToMain();
                EventManager.FireWait(new WaitEventArgs(true, "Mine", "Wait"));
                EventManager.FireWait(new WaitEventArgs(false, "Other"));
                Engine.Run(0.5f);
                Assert.NotNull(Engine.Find<WaitMenu>());
                EventManager.FireWait(new WaitEventArgs(false, "Mine", "FbkDone", 1f));
                Engine.Run(0.5f);
                Assert.Contains("\"Report sent\"", play.Screen());
                Engine.Run(1f);
                Assert.Null(Engine.Find<WaitMenu>());
            }
        }
    }
}
