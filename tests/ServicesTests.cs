/*
 * These tests cover the services scene on simulated platforms: sign-in and sign-out, social
 * reporting, the compete panel, bug reports, purchase restore and the recording toggle. Services
 * loads that scene on a platform, Android by default, and Key reads the localization key shown by
 * a component's label. Tests that listen to the static EventManager events subscribe first and
 * unsubscribe in finally. The bug-report tests point UnityUserReporting at a ReportService's Url
 * and then read the bodies it received.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Billing;
using Crystal;
using Example;
using StandIn;
using Unity.Cloud.UserReporting.Plugin;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The online services: sign-in, achievements and leaderboards, compete, bug report, recording, purchases.</summary>
    public class ServicesTests
    {
        static Play Services(RuntimePlatform platform = RuntimePlatform.Android)
        {
            var play = new Play(platform);
            play.Do("scene " + ServicesScene.Name, "wait 1");
            return play;
        }

        static string Key(string component)
        {
            // The label field is picked by component: LocSign for SignInOut, and TxtRecording for
            // any other name (RecordMenu here). First throws if no behaviour of that type exists.
            return ((LocText)Engine.GetField(Engine.Behaviours.First(b => b.GetType().Name == component), component == "SignInOut" ? "LocSign" : "TxtRecording")).GetKey();
        }

        [Fact]
        public void SignInOutSignsInAndOutOnAndroidAndOffersSignInAgainOnIos()
        {
            using (var play = Services())
            {
                Assert.Equal("SignIn", Key("SignInOut"));
                play.Do("call SignInOut.ClkSign");
                // The button shows Wait right after the click, and the signed-in state is only
                // checked after 4 s.
                Assert.Equal("Wait", Key("SignInOut"));
                play.Do("wait 4");
                Assert.True(SocialManager.IsAuth);
                Assert.Equal("SignOut", Key("SignInOut"));
                play.Do("call SignInOut.ClkSign", "wait 4");
                Assert.False(SocialManager.IsAuth);
                Assert.Equal("SignIn", Key("SignInOut"));
                // "signin fail" makes the next sign-in fail, so the button returns to SignIn and
                // the session stays signed out.
                play.Do("signin fail", "call SignInOut.ClkSign", "wait 4");
                Assert.False(SocialManager.IsAuth);
                Assert.Equal("SignIn", Key("SignInOut"));
            }
            // On iOS a failed sign-in also leaves the button offering SignIn.
            using (var play = Services(RuntimePlatform.IPhonePlayer))
            {
                play.Do("signin fail", "call SignInOut.ClkSign", "wait 4");
                Assert.Equal("SignIn", Key("SignInOut"));
            }
        }

        [Fact]
        public void SocialPartsAreRemovedWhereUnsupported()
        {
            // On Linux the sign-in control and both social buttons must be absent from the screen.
            using (var play = Services(RuntimePlatform.LinuxPlayer))
            {
                string screen = play.Screen();
                Assert.DoesNotContain("SignInOut", screen);
                Assert.DoesNotContain("BtnAchievements", screen);
                Assert.DoesNotContain("BtnLeaderboards", screen);
            }
        }

        static IAchievement[] Achievements()
        {
            IAchievement[] got = null;
            // got is only set if LoadAchievements calls back before returning; otherwise this
            // returns null.
            Social.LoadAchievements(a => got = a);
            return got;
        }

        [Fact]
        public void AchievementsAndScoresAreReportedOnlyOnceSignedIn()
        {
            using (var play = Services())
            {
                // Reports made before the achievements button is clicked leave no achievements,
                // and the UI logs none.
                SocialManager.ReportAchievement("A", 100.0, false);
                SocialManager.ReportLeaderboard("B", 57);
                play.Do("call GameOverMenu.ClkAchievements");
                Assert.Contains("[social] achievements UI: none", play.Log.ToString());
                Assert.Empty(Achievements());
                // After the click, the reports are kept. C is reported twice at 25 with the third
                // argument true, totalling 50; A, reported at 100 with it false, stays at 100.
                SocialManager.ReportAchievement("A", 100.0, false);
                SocialManager.ReportAchievement("C", 25.0, true);
                SocialManager.ReportAchievement("C", 25.0, true);
                SocialManager.ReportLeaderboard("B", 57);
                Assert.Equal(new[] { "A 100", "C 50" }, Achievements().Select(a => a.id + " " + a.percentCompleted).OrderBy(s => s));
                play.Do("wait 1", "call GameOverMenu.ClkLeaderboards");
                // The leaderboard UI log lists board B with the default player name and 57.
                Assert.Contains("[social] leaderboards UI: B: Player 57", play.Log.ToString());
            }
        }

        [Fact]
        public void CompetePanelListsTheLeaderboardUnderGameOver()
        {
            using (var play = new Play(RuntimePlatform.Android))
            {
                // Two sign-ins under different player names each report one score to the same
                // board, so the panel should rank 80 above 57.
                SocialManager.Authenticate();
                SocialManager.ReportLeaderboard("YOUR_NORMAL_LEADERBOARD_ID", 57);
                SocialService.PlayerName = "Ann";
                SocialManager.Authenticate();
                SocialManager.ReportLeaderboard("YOUR_NORMAL_LEADERBOARD_ID", 80);
                play.Do("scene " + ServicesScene.Name, "wait 1");
                CompeteMenu compete = Engine.Find<CompeteMenu>();
                // The compete panel sits under an object tagged GameOver, and it lists the board
                // highest score first.
                Assert.Equal("GameOver", compete.transform.parent.tag);
                Assert.Equal("1. Ann 80\n2. Player 57", ((Text)Engine.GetField(compete, "TxtCompetitors")).text);
                Assert.Contains("\"1. Ann 80\\n2. Player 57\"", play.Screen());
            }
        }

        [Fact]
        public void BugReportIsSentToTheReportService()
        {
            // The service outlives the play and is disposed after it.
            using (var service = new ReportService())
            using (var play = new Play(RuntimePlatform.Android))
            {
                UnityUserReporting.Endpoint = service.Url;
                // With only a summary filled in, activating the feedback menu sends nothing.
                play.Do("scene " + ServicesScene.Name, "wait 1", "set FeedbackMenu.IptSumm Jump fails", "call FeedbackMenu.Activate", "wait 1");
                Assert.Empty(service.Received);
                play.Do("set FeedbackMenu.IptDesc No jump on the ramp", "call FeedbackMenu.Activate", "wait 1");
                Assert.Single(service.Received);
                // The first received body is parsed as JSON to check the summary, the named
                // fields, the device metadata, the dimensions and the screenshot.
                JsonElement report = JsonDocument.Parse(service.Received[0]).RootElement;
                Assert.Equal("Jump fails", report.GetProperty("Summary").GetString());
                // Named finds the entry in the given array whose Name matches and returns its
                // Value; First throws if none matches.
                string Named(string list, string name) => report.GetProperty(list).EnumerateArray()
                    .First(v => v.GetProperty("Name").GetString() == name).GetProperty("Value").GetString();
                Assert.Equal("No jump on the ramp", Named("Fields", "Description"));
                Assert.Equal("Android", Named("DeviceMetadata", "Platform"));
                Assert.Equal("Android.1.0", Named("Dimensions", "Platform.Version"));
                Assert.Equal(UnityEngine.Screen.width, report.GetProperty("Screenshots")[0].GetProperty("Width").GetInt32());
                // After a successful send the feedback menu is closed.
                Assert.Null(Engine.Find<FeedbackMenu>());
            }
        }

        [Fact]
        public void BugReportFailureShowsTheErrorModal()
        {
            var msgs = new List<ModalMsgEventArgs>();
            EventManager.ModalMsgAction onMsg = e => msgs.Add(e);
            EventManager.OnModalMsg += onMsg;
            try
            {
                string url;
                // The service is disposed at once, so its Url no longer answers and the send
                // fails.
                using (var gone = new ReportService()) url = gone.Url;
                using (var play = new Play(RuntimePlatform.Android))
                {
                    UnityUserReporting.Endpoint = url;
                    play.Do("scene " + ServicesScene.Name, "wait 1", "set FeedbackMenu.IptSumm Jump fails",
                        "set FeedbackMenu.IptDesc No jump", "call FeedbackMenu.Activate", "wait 1");
                    // The failure raises exactly one modal message, titled Error, and the feedback
                    // menu still closes.
                    Assert.Equal("Error", Assert.Single(msgs).Title);
                    Assert.Null(Engine.Find<FeedbackMenu>());
                }
            }
            finally { EventManager.OnModalMsg -= onMsg; }
        }

        [Fact]
        public void RestorePurchasesAnswersNothingUnlessPaid()
        {
            var msgs = new List<string>();
            var bought = new List<string>();
            EventManager.ModalMsgAction onMsg = e => msgs.Add(e.Body);
            EventManager.PurchasedAction onBought = e => bought.Add(e.ProductId);
            EventManager.OnModalMsg += onMsg;
            EventManager.OnPurchased += onBought;
            try
            {
                using (var play = Services())
                {
                    play.Do("call Shop.RestorePurchases");
                    // With nothing paid, restoring answers RestoreNone and reports no purchase.
                    Assert.Equal(new[] { "RestoreNone" }, msgs);
                    Assert.Empty(bought);
                    // Once shields are marked paid, restoring reports that product as purchased
                    // and answers RestoreDone as the second message.
                    Store.SetPaid("shields");
                    play.Do("call Shop.RestorePurchases");
                    Assert.Equal("RestoreDone", msgs[1]);
                    Assert.Equal(new[] { "shields" }, bought);
                }
            }
            finally
            {
                // SetPaid(null) clears the paid product, so later tests start with nothing paid.
                Store.SetPaid(null);
                EventManager.OnModalMsg -= onMsg;
                EventManager.OnPurchased -= onBought;
            }
        }

        [Fact]
        public void RecordToggleIsDisabledWithoutRecorderAndItsChoiceKept()
        {
            using (var play = Services())
            {
                // Without a recorder the toggle is not interactable, yet clicking still sets the
                // label to RecordOff, and the screen shows the toggle disabled and checked.
                Assert.False(((Toggle)Engine.GetField(Engine.Find<RecordMenu>(), "TglRecord")).interactable);
                play.Do("call RecordMenu.ClkRecord");
                Assert.Equal("RecordOff", Key("RecordMenu"));
                Assert.Contains("TglRecord: [button, disabled] [x]", play.Screen());
                try
                {
                    // "recorder on" makes a recorder present, and the scene is reloaded so the
                    // menu reads it; the toggle becomes interactable and a click shows RecordOn.
                    play.Do("recorder on", "scene " + ServicesScene.Name, "wait 1");
                    Assert.True(((Toggle)Engine.GetField(Engine.Find<RecordMenu>(), "TglRecord")).interactable);
                    play.Do("call RecordMenu.ClkRecord");
                    Assert.Equal("RecordOn", Key("RecordMenu"));
                }
                finally { Everyplay.RecorderPresent = false; }
                // The data path is pointed at this play's directory before the reload, so the
                // saved choice is read back.
                Engine.DataPath = play.DataDir;
                play.Do("scene " + ServicesScene.Name, "wait 1");
                Assert.False(((Toggle)Engine.GetField(Engine.Find<RecordMenu>(), "TglRecord")).isOn);
                Assert.Equal("RecordOn", Key("RecordMenu"));
            }
        }
    }
}
