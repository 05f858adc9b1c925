/*
 * Builds the menu prefabs on demand and caches each in made, so a name yields one GameObject per
 * Prefabs instance. Make picks the maker for a name; each maker runs inside Build.Prefab, adds the
 * menu component, makes the children, wires buttons to methods by name and sets serialized fields.
 * GameMenu and GameOverMenu call the indexer themselves for Score3d and Incentive, so those nested
 * prefabs come from the same cache. An unknown name throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using Crystal;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>The menu prefabs the main canvas opens, made once per registration, with blank art.</summary>
    public class Prefabs
    {
        /// <summary>
        /// Keyed by prefab name; an entry is added only after Make returns.
        /// </summary>
        readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

        /// <summary>The prefab of that name, made on first use.</summary>
        public GameObject this[string name] { get { return made.TryGetValue(name, out GameObject g) ? g : made[name] = Make(name); } }

        GameObject Make(string name)
        {
            switch (name)
            {
                case "MainMenu": return Prefab(name, MainMenu);
                // Each pair gives the button suffix and the label's localisation key: "Endless"
                // makes BtnEndless, wired to ClkEndless and localised by ModeEn.
                case "ModeMenu": return Prefab(name, go =>
                {
                    ModeMenu m = go.Add<ModeMenu>();
                    // Closing reads the menu's BackMenu component to set EvtBack, so the menu
                    // component is added before it.
                    Closing(go);
                    foreach (string[] mode in new[] { new[] { "Endless", "ModeEn" }, new[] { "Challenge", "ModeCh" }, new[] { "Scream", "ModeSc" }, new[] { "Versus", "ModeVs" } })
                        LocLabel(Button(go.transform, "Btn" + mode[0], m, "Clk" + mode[0], label: mode[0]), mode[1]);
                });
                case "OptionsMenu": return Prefab(name, OptionsMenu);
                case "LanguageMenu": return Prefab(name, go =>
                {
                    go.Add<LanguageMenu>();
                    Closing(go);
                    // The buttons have no listener, and each holds its language in a LocLang;
                    // Commands.Call can pick one of them by that value.
                    foreach (Language l in Enum.GetValues(typeof(Language))) Button(go.transform, "Btn" + l, null, null, label: l.ToString()).gameObject.Add<LocLang>("Lang", l);
                });
                case "StatsMenu": return Prefab(name, go =>
                {
                    go.Add<StatsMenu>("TxtStats", Text(go.transform, "TxtStats"));
                    Closing(go);
                });
                case "Debug3dTouchMenu": return Prefab(name, Debug3dTouchMenu);
                case "ModalMsgMenu": return Prefab(name, go =>
                {
                    // A plain Image with raycastTarget left at its default lets this panel block
                    // touches.
                    go.Add<Image>();
                    ModalMsgMenu m = go.Add<ModalMsgMenu>("TxtTitle", Text(go.transform, "TxtTitle"), "TxtBody", Text(go.transform, "TxtBody"), "ScbBody", Scrollbar(go.transform, "ScbBody"));
                    Tweens(go);
                    // The back action and the OK button both deactivate the message.
                    m.Set("EvtBack", Event(m, "Deactivate"));
                    Button(go.transform, "BtnOk", m, "Deactivate", label: "ok");
                });
                case "WaitMenu": return Prefab(name, go => go.Add<WaitMenu>("LocMsg", Loc(go.transform, "TxtMsg", "Wait")));
                case "PromoMenu": return Prefab(name, PromoMenu);
                case "QuitMenu": return Prefab(name, go =>
                {
                    QuitMenu m = go.Add<QuitMenu>();
                    m.Set("EvtBack", Event(m, "Deactivate"));
                    Loc(go.transform, "TxtQuit", "QuitAsk");
                    // BtnQuit calls Activate; BtnStay and the back action call Deactivate.
                    Button(go.transform, "BtnQuit", m, "Activate", label: "quit");
                    Button(go.transform, "BtnStay", m, "Deactivate", label: "stay");
                });
                case "PauseMenu": return Prefab(name, go =>
                {
                    PauseMenu m = go.Add<PauseMenu>();
                    m.Set("EvtBack", Event(m, "ClkUnpause"));
                    Loc(go.transform, "TxtPaused", "Paused");
                    Button(go.transform, "BtnResume", m, "ClkUnpause", label: "resume");
                });
                case "PlayLoad": return Prefab(name, go =>
                {
                    PlayLoad p = go.Add<PlayLoad>();
                    // The loading panel fades in over 0.1 s and deactivates itself when its
                    // out-tweens finish.
                    TweenCollection twn = Tweens(go, 0.1f);
                    twn.OutEvent.AddPersistentListener(p, "Deactivate");
                    p.Set("TwnLoad", twn);
                    Loc(go.transform, "TxtLoading", "Loading");
                });
                case "GameMenu": return Prefab(name, GameMenu);
                case "Tutorial": return Prefab(name, go =>
                {
                    // The tutorial's image catches no touch, so taps reach the play area below it.
                    go.Add<Image>("raycastTarget", false);
                    go.Add<AudioSource>("clip", Clip("TutorialTap"), "playOnAwake", false);
                    go.Add<TutorialMove>("SprFinger", Sprite("Finger"), "SprFingerTap", Sprite("FingerTap"), "SprInhale", Sprite("Inhale"), "SprExhale", Sprite("Exhale"));
                });
                case "IntroMenu": return Prefab(name, go => Button(go.transform, "BtnSkip", go.Add<IntroMenu>(), "ClkSkip", label: "skip"));
                case "KnockoutMenu": return Prefab(name, go =>
                {
                    KnockoutMenu m = go.Add<KnockoutMenu>();
                    // This field takes the button's GameObject, not the Button.
                    m.Set("BtnSkip", Button(go.transform, "BtnSkip", m, "ClkSkip", label: "skip").gameObject);
                });
                case "ReviveMenu": return Prefab(name, ReviveMenu);
                case "GameOverMenu": return Prefab(name, GameOverMenu);
                // Incentive is not in MainScene's menu list; GameOverMenu reaches it through the
                // indexer.
                case "Incentive": return Prefab(name, Incentive);
                case "PrizeMenu": return Prefab(name, go =>
                {
                    PrizeMenu m = go.Add<PrizeMenu>();
                    Button done = Button(go.transform, "BtnDone", m, "ClkDone", label: "done");
                    // Done starts hidden; the background and prize buttons both call ClkPrize.
                    done.gameObject.SetActive(false);
                    m.Set("BtnPrizeBg", Button(go.transform, "BtnPrizeBg", m, "ClkPrize"), "BtnPrize", Button(go.transform, "BtnPrize", m, "ClkPrize", label: "prize"), "BtnDone", done);
                });
                case "ShareMenu": return Prefab(name, ShareMenu);
                case "FeedbackMenu": return Prefab(name, ServicePrefabs.MakeFeedback);
                case "ChallengeMenu": return Prefab(name, go =>
                {
                    ChallengeMenu m = go.Add<ChallengeMenu>("ImgHard", Image(go.transform, "ImgHard", Sprite("Hard")), "TxtLevel", Loc(go.transform, "TxtLevel", "ChLevel"), "TxtStatus", Loc(go.transform, "TxtStatus", "ChStart"));
                    // Outs follow the ins, and the default fade-out is replaced by a 0.25 s fade
                    // with a 2 s delay; the end of the outs deactivates the menu.
                    Tweens(go, 0.25f, 0.25f, outAfterIn: true).Set("OutAlpha", Tw.Alpha(1f, 0f, 0.25f, 2f)).OutEvent.AddPersistentListener(m, "Deactivate");
                });
                // A plain GameObject with no RectTransform, since ui is false.
                case "Score3d": return Prefab(name, go => go.Add<Score3d>("TxtScore", Text(go.transform, "TxtScore")), ui: false);
                // Nothing is cached for an unknown name, because the throw happens before the
                // indexer stores a value.
                default: throw new ArgumentException("no prefab " + name);
            }
        }

        void MainMenu(GameObject go)
        {
            MainMenu menu = go.Add<MainMenu>();
            Transform t = go.transform;
            GameObject title = Ui("Title", t);
            Loc(title.transform, "TxtTitle", "Title");
            // The mode button carries its own image and a HighScore text; both are stored in the
            // menu below.
            Button mode = Button(t, "BtnMode", menu, "ClkMode");
            Image imgMode = Image(mode.transform, "ImgMode");
            LocText locMode = Loc(mode.transform, "TxtMode", "HighScore");
            Button info = Button(t, "BtnInfo", menu, "ClkInfo", label: "i");
            Button promo = Button(t, "BtnPromo", menu, "ClkPromo", label: "promo");
            Text txtPromo = Text(promo.transform, "TxtPromo");
            Button(t, "BtnFanout", menu, "ClkFanout", label: "...");
            // Made with a null key, like the other texts here whose key is not set at build time.
            GameObject avatarName = Loc(t, "AvatarName", null).gameObject;
            avatarName.Add<AvatarName>();
            Tweens(avatarName, inOnStart: false);
            GameObject avatarCount = Text(t, "AvatarCount").gameObject;
            avatarCount.Add<AvatarCount>();
            Tweens(avatarCount, inOnStart: false);
            GameObject quest = Ui("Quest", t);
            quest.Add<QuestMenu>("TxtQuest", Loc(quest.transform, "TxtQuest", "QuestNone"));
            Loc(t, "TxtTap", "TapToPlay");
            ServicePrefabs.MakeSignInOut(Ui("SignInOut", t));
            menu.Set(
                "TfmTitle", (RectTransform)title.transform, "TitleLandY", 300f, "TitlePortY", 600f,
                "ImgMode", imgMode, "LocMode", locMode,
                "SprEndless", Sprite("ModeEndless"), "SprChallenge", Sprite("ModeChallenge"),
                "SprScream", Sprite("ModeScream"), "SprVersus", Sprite("ModeVersus"),
                "BtnInfo", info, "BtnPromo", promo, "TxtPromo", txtPromo);
        }

        void OptionsMenu(GameObject go)
        {
            // The toggles in the argument list are made before Add runs, and Options adds the
            // OptionsMenu they are wired to. Add then finds that same component through
            // GetComponent and sets its fields, instead of adding a second one.
            OptionsMenu m = go.Add<OptionsMenu>(
                "TglHighDetail", Toggle(go.transform, "TglLowDetail", Options(go), "ClkHighDetail"),
                "TglMusic", Toggle(go.transform, "TglMuteMusic", Options(go), "ClkMuteMusic"),
                "TglSfx", Toggle(go.transform, "TglMuteSfx", Options(go), "ClkMuteSfx"),
                "TglNotify", Toggle(go.transform, "TglNoNotifications", Options(go), "ClkNotifications"),
                "TxtVersion", Text(go.transform, "TxtVersion"));
            // Each name makes Btn plus the name, wired to Clk plus the name; only Credits gets a
            // localised label.
            foreach (string clk in new[] { "HowToPlay", "Languages", "Stats", "Credits", "Bug", "RestorePurchases", "3dTouch" })
            {
                Button b = Button(go.transform, "Btn" + clk, m, "Clk" + clk, label: clk);
                if (clk == "Credits") LocLabel(b, clk);
            }
            ServicePrefabs.MakeRecord(Ui("RecordMenu", go.transform));
            // Closing runs last, after the menu component, the buttons and the record panel exist.
            Closing(go);
        }

        /// <summary>The options menu added before its toggles are made, so they can be wired to it.</summary>
        static OptionsMenu Options(GameObject go) { return go.GetComponent<OptionsMenu>() ?? go.AddComponent<OptionsMenu>(); }

        void Debug3dTouchMenu(GameObject go)
        {
            Debug3dTouchMenu m = go.Add<Debug3dTouchMenu>();
            // The readout is its own prefab, made outside every scene; the menu keeps its
            // Debug3dTouch component to clone it.
            GameObject readout = Prefab("Txt3dTouch", r => r.Add<Text>("raycastTarget", false).gameObject.Add<Debug3dTouch>());
            m.Set("TglReadout", Toggle(go.transform, "TglReadout", m, "ClkReadout"),
                "TxtThreshold", Text(go.transform, "TxtThreshold"),
                "SldThreshold", Slider(go.transform, "SldThreshold", m, "ClkSlider"),
                "Pfb3dTouch", readout.GetComponent<Debug3dTouch>());
            Closing(go);
        }

        void PromoMenu(GameObject go)
        {
            PromoMenu m = go.Add<PromoMenu>();
            // A separate item prefab: the menu stores its PromoItemMenu to clone it, and BtnAction
            // calls Activate on that item.
            GameObject item = Prefab("PromoItemMenu", i =>
            {
                PromoItemMenu p = i.Add<PromoItemMenu>();
                GameObject reward = Ui("PnlReward", i.transform);
                p.Set("ImgIcon", Image(i.transform, "ImgIcon"), "LocAction", Loc(i.transform, "TxtAction", null),
                    "BtnAction", Button(i.transform, "BtnAction", p, "Activate", label: "go"),
                    "ImgLink", Image(i.transform, "ImgLink", Sprite("Link")),
                    "PnlReward", reward, "TxtReward", Text(reward.transform, "TxtReward"));
            });
            // The back action and the close button both call Deactivate.
            m.Set("ScbItems", Scrollbar(go.transform, "ScbItems"), "PnlItems", Ui("PnlItems", go.transform).transform,
                "PfbPromoItemMenu", item.GetComponent<PromoItemMenu>(), "EvtBack", Event(m, "Deactivate"));
            Button(go.transform, "BtnClose", m, "Deactivate", label: "close");
        }

        void GameMenu(GameObject go)
        {
            GameMenu m = go.Add<GameMenu>();
            m.Set("EvtBack", Event(m, "ClkPause"));
            GameObject top = Ui("TopLeft", go.transform);
            TweenCollection twnTop = Tweens(top);
            // The top-left group loops a scale from 1 to 1.2 over 0.5 s.
            twnTop.Set("LoopScale", Tw.Scale(Vector3.one, Vector3.one * 1.2f, 0.5f));
            GameObject score = Text(top.transform, "TxtScore").gameObject;
            score.Add<LayoutElement>();
            Text high = Text(top.transform, "TxtHighScore");
            high.gameObject.Add<LayoutElement>();
            score.Add<Score>("TxtHighScore", high, "LocHighScore", high.gameObject.Add<LocText>("Key", "HighScore", "RightToLeft", true),
                "PfbScore3d", this["Score3d"].GetComponent<Score3d>(), "TopLeftTween", twnTop);
            GameObject versus = Ui("PnlVersus", go.transform);
            Text(versus.transform, "TxtOpponent").gameObject.Add<ScoreOpponent>();
            GameObject pause = Ui("PnlPause", go.transform);
            Button(pause.transform, "BtnPause", m, "ClkPause", label: "pause");
            GameObject scream = Ui("PnlScream", go.transform);
            // The scream slider runs from 0 to 3 and calls ClkScream when it changes.
            Slider sld = Slider(scream.transform, "SldScream", m, "ClkScream", 3f);
            Text(scream.transform, "TxtDebugScream").gameObject.Add<DebugScream>();
            m.Set("PnlVersus", versus, "PnlPause", pause, "PnlScream", scream, "SldScream", sld,
                "AudPause", go.Add<AudioSource>("clip", Clip("Pause"), "playOnAwake", false));
        }

        void ReviveMenu(GameObject go)
        {
            // The audio source starts with no clip; the shield clip goes into ClpShield below.
            go.Add<AudioSource>("playOnAwake", false);
            ReviveMenu m = go.Add<ReviveMenu>();
            TweenCollection twn = Tweens(go);
            twn.OutEvent.AddPersistentListener(m, "Deactivate");
            Loc(go.transform, "TxtRevive", "ReviveAsk");
            m.Set("BtnAd", Button(go.transform, "BtnAd", m, "PayAd", label: "watch video"),
                "BtnShield", Button(go.transform, "BtnShield", m, "PayShield", label: "use shield"),
                "TwnCol", twn, "ClpShield", Clip("ShieldPay"), "EvtBack", Event(twn, "RunTweenOuts"));
            // The back action and "no thanks" both run the outs, and the end of the outs
            // deactivates the menu.
            Button(go.transform, "BtnClose", twn, "RunTweenOuts", label: "no thanks");
        }

        void GameOverMenu(GameObject go)
        {
            // The tag and the CanvasGroup are set on the root before the menu component is added.
            go.tag = "GameOver";
            go.Add<CanvasGroup>();
            GameOverMenu m = go.Add<GameOverMenu>();
            Loc(go.transform, "TxtGameOver", "GameOver");
            Button ach = Button(go.transform, "BtnAchievements", m, "ClkAchievements", label: "achievements");
            Button lb = Button(go.transform, "BtnLeaderboards", m, "ClkLeaderboards", label: "leaderboards");
            Button share = Button(go.transform, "BtnShare", m, "ClkShare", label: "share");
            Button(go.transform, "BtnOptions", m, "ClkOptions", label: "options");
            Button(go.transform, "BtnRestart", m, "ClkRestart", label: "restart");
            // The images start with the Ios sprites, and the two Aos sprites are stored beside
            // them.
            m.Set("PnlMiddle", Ui("PnlMiddle", go.transform), "PfbIncentive", this["Incentive"],
                "BtnAchievements", ach, "BtnLeaderboards", lb,
                "ImgAchievements", Image(ach.transform, "Img", Sprite("AchievementsIos")), "ImgLeaderboards", Image(lb.transform, "Img", Sprite("LeaderboardsIos")),
                "SprAchievementsAos", Sprite("AchievementsAos"), "SprLeaderboardsAos", Sprite("LeaderboardsAos"), "TfmShare", share.transform);
        }

        /// <summary>Every incentive of the game over panel, each an inactive child named after it.</summary>
        void Incentive(GameObject go)
        {
            foreach (string kind in new[] { "Quest", "WinPrize" })
            {
                GameObject child = Ui(kind, go.transform);
                // The cast gives both branches the common type IncentiveTimed.
                IncentiveTimed inc = kind == "Quest" ? (IncentiveTimed)child.Add<Quest>() : child.Add<WinPrize>();
                Button b = Button(child.transform, "BtnClaim", inc, "Click", label: kind == "Quest" ? "claim" : "play");
                // The claim button's highlight loops a scale from 1 to 1.1 over 0.5 s and does not
                // start on its own.
                TweenCollection twn = Tweens(b.gameObject, inOnStart: false).Set("LoopScale", Tw.Scale(Vector3.one, Vector3.one * 1.1f, 0.5f));
                Image(child.transform, "Icon").gameObject.Add<IncentiveImg>("Sprites", new[] { Sprite("Coin"), Sprite("Prize") });
                inc.Set("LocIncentive", Loc(child.transform, "TxtIncentive", null), "TwnHighlight", twn);
                // Each child is left inactive.
                child.SetActive(false);
            }
            GameObject compete = Ui("Compete", go.transform);
            ServicePrefabs.MakeCompete(compete);
            compete.SetActive(false);
            // A share hint button with no listener, hidden like the other children.
            LocLabel(Button(go.transform, "Share", null, null, label: "share your knockout"), "ShareHint").gameObject.SetActive(false);
        }

        /// <summary>A panel that stays hidden until its tweens bring it in.</summary>
        static TweenCollection Hidden(GameObject go)
        {
            // Tweens has already added the CanvasGroup, so GetComponent finds it here.
            TweenCollection twn = Tweens(go, inOnStart: false);
            // At alpha 0 Commands.Print skips the panel until its in-tweens raise the alpha.
            go.GetComponent<CanvasGroup>().alpha = 0f;
            return twn;
        }

        void ShareMenu(GameObject go)
        {
            ShareMenu m = go.Add<ShareMenu>();
            TweenCollection twn = Tweens(go);
            twn.OutEvent.AddPersistentListener(m, "Deactivate");
            // Three panels, each hidden through Hidden below and brought in by its own tweens.
            GameObject share = Ui("PnlShareHint", go.transform), upload = Ui("PnlUpload", go.transform), giphy = Ui("PnlGiphy", go.transform);
            Loc(share.transform, "TxtShareHint", "ShareHint");
            Loc(giphy.transform, "TxtGiphy", "Uploading");
            // Loc returns the LocText, so GetComponent fetches the Text on the same object for
            // TxtWait.
            m.Set("CapPreview", Ui("CapPreview", go.transform).Add<RawImage>(), "TweenCol", twn,
                "SldRender", Slider(go.transform, "SldRender"), "SldUpload", Slider(upload.transform, "SldUpload"),
                "TxtWait", Loc(go.transform, "TxtWait", "Rendering").GetComponent<Text>(),
                "BtnShare", Button(go.transform, "BtnShare", m, "ClkShare", label: "share"),
                "TwnShare", Hidden(share), "TwnUpload", Hidden(upload), "TwnGiphy", Hidden(giphy),
                "EvtBack", Event(m, "ClkClose"));
            Button(go.transform, "BtnClose", m, "ClkClose", label: "close");
        }
    }
}
