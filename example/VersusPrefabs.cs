/*
 * Builds the Versus mode prefabs and hands each to the object that uses it. The PlayerNet factory
 * goes to the engine's resources, the matching and matched menus go to the Versus component, and
 * the ante, timer and result menus go to the main canvas. Versus and PlayerNet each carry a
 * PhotonView on their own object.
 */
using Crystal;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// Versus mode's parts of scene Main: the Versus object with its view, the stake menu, the
    /// matching overlay, the matched card, the timer, the result menu and a player's network mirror
    /// (Resources path PlayerNet).
    /// </summary>
    public static class VersusPrefabs
    {
        public static void Build(MainCanvas main)
        {
            // Only the factory is registered here; the PlayerNet prefab is built when the lambda
            // is called for the path.
            Engine.RegisterResource("PlayerNet", () => Prefab("PlayerNet", go => go.Add<PhotonView>().gameObject.Add<PlayerNet>(), ui: false));
            Versus versus = Go("Versus", tag: "Versus").Add<PhotonView>().gameObject.Add<Versus>();
            versus.Set("PfbMatchingMenu", Prefab("MatchingMenu", go =>
            {
                go.tag = "MatchingMenu";
                Loc(go.transform, "TxtMatching", "Wait");
                // The back event calls Versus.Leave and then hides the matching menu, in the order
                // the listeners are added.
                var back = Event(versus, "Leave");
                back.AddPersistentListener(go, "SetActive", false);
                go.Add<BackMenu>("EvtBack", back);
            }), "PfbMatchedMenu", Prefab("MatchedMenu", Matched).GetComponent<MatchedMenu>());
            main.Set("PfbAnteMenu", Prefab("AnteMenu", Ante), "PfbVsTimerMenu", Prefab("VsTimerMenu", Timer), "PfbVsResultMenu", Prefab("VsResultMenu", go =>
                go.Add<VsResultMenu>("LocResult", Loc(go.transform, "TxtResult", null), "AudResult", go.Add<AudioSource>("playOnAwake", false),
                    "ClpWin", Clip("VsWin"), "ClpLose", Clip("VsLose"))));
        }

        static void Ante(GameObject go)
        {
            AnteMenu m = go.Add<AnteMenu>();
            m.Set("TwnCol", Closing(go));
            Loc(go.transform, "TxtTitle", "ModeVs");
            for (int i = 0; i < 3; i++)
            {
                // Each of the three buttons passes its index, 0 to 2, to AnteMenu.BtnAnte, and its
                // button and text are stored under names ending in that index.
                Button b = Button(go.transform, "BtnAnte" + i, m, "BtnAnte", i);
                m.Set("BtnAnte" + i, b, "TxtAnte" + i, Text(b.transform, "TxtAnte" + i));
            }
        }

        static void Matched(GameObject go)
        {
            Tweens(go).OutEvent.AddPersistentListener(go, "SetActive", false);
            MatchedMenu m = go.Add<MatchedMenu>("ClpCoin", new[] { Clip("Coin") });
            foreach (string txt in new[] { "TxtNameP1", "TxtAnteP1", "TxtPot", "TxtAnteP2", "TxtNameP2" })
                m.Set(txt, Text(go.transform, txt));
        }

        static void Timer(GameObject go)
        {
            Text txt = Text(go.transform, "TxtTimer");
            // The timer text's tween does not start on its own; its loop scales the text from 1 to
            // 1.3 times, and the timeout sound does not play on awake.
            go.Add<VsTimerMenu>("TxtTimer", txt, "AudTimeout", go.Add<AudioSource>("clip", Clip("Timeout"), "playOnAwake", false),
                "TwnTimer", Tweens(txt.gameObject, inOnStart: false).Set("LoopScale", Tw.Scale(Vector3.one, Vector3.one * 1.3f, 0.25f)));
        }
    }
}
