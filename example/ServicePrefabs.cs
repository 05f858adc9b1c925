using Crystal;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The online services' menus, each made on a given object (a prefab's root or a panel inside
    /// another prefab): bug report, record panel, sign-in button, compete panel.
    /// </summary>
    public static class ServicePrefabs
    {
        /// <summary>The bug report menu: summary and description fields that shake when empty, send and close; it hides once tweened out.</summary>
        public static void MakeFeedback(GameObject go)
        {
            Build.Tweens(go).OutEvent.AddPersistentListener(go, "SetActive", false);
            FeedbackMenu menu = go.Add<FeedbackMenu>();
            menu.Set("EvtBack", Build.Event(menu, "Deactivate"));
            Build.Text(go.transform, "TxtTitle", "Report a bug");
            InputField summ = Field(go, "IptSumm"), desc = Field(go, "IptDesc");
            menu.Set("IptSumm", summ, "IptDesc", desc,
                "TwnSumm", summ.GetComponent<TweenCollection>(), "TwnDesc", desc.GetComponent<TweenCollection>());
            Build.Button(go.transform, "BtnSend", menu, "Activate", label: "Send");
            Build.Button(go.transform, "BtnClose", menu, "Deactivate", label: "Close");
        }

        static InputField Field(GameObject menu, string name)
        {
            InputField field = Build.Input(menu.transform, name);
            field.gameObject.Add<TweenCollection>("InOnStart", false, "LoopLimit", 4,
                "LoopPos", Tw.Pos(new Vector3(-8f, 0f, 0f), new Vector3(8f, 0f, 0f), 0.08f));
            return field;
        }

        /// <summary>The record panel: a toggle that is on when recording is off, and the recording state.</summary>
        public static void MakeRecord(GameObject go)
        {
            RecordMenu rec = go.Add<RecordMenu>("EvtBack", new UnityEvent());
            Toggle tgl = Build.Toggle(go.transform, "TglRecord", rec, "ClkRecord");
            tgl.isOn = true;
            rec.Set("TglRecord", tgl, "TxtRecording", Build.Loc(go.transform, "TxtRecording", "RecordOff"));
        }

        /// <summary>The sign-in button: its label offers sign in or sign out.</summary>
        public static void MakeSignInOut(GameObject go)
        {
            Build.Foot(go).Add<Image>();
            Button btn = go.Add<Button>();
            SignInOut sign = go.Add<SignInOut>("BtnSign", btn, "SprAos", Build.Sprite("SignInAos"),
                "ImgSign", Build.Image(go.transform, "ImgSign", Build.Sprite("SignIn")),
                "LocSign", Build.Loc(go.transform, "TxtSign", "SignIn"));
            btn.onClick.AddPersistentListener(sign, "ClkSign");
        }

        /// <summary>The compete panel: a placeholder text that the leaderboard replaces.</summary>
        public static void MakeCompete(GameObject go)
        {
            Build.Text(go.transform, "TxtTitle", "Compete");
            Text txt = Build.Text(go.transform, "TxtCompetitors");
            go.Add<CompeteMenu>("LocCompetitors", txt.gameObject.Add<LocText>("Key", "Competitors", "RightToLeft", true), "TxtCompetitors", txt);
        }
    }
}
