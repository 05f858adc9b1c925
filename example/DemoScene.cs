/*
 * Builds the Demo scene in code. Build sets the debug log flags, adds a camera and a root canvas,
 * then runs each section helper in turn. Each helper puts framework demo components on new objects
 * and sets their serialized fields through the name/value pairs of Build.Add and Set. UI sections
 * hang under the canvas transform passed to them, while Captures and World make root objects. Most
 * buttons come from the local Btn helper, wired by persistent listeners to a component made just
 * before.
 */
using System.IO;
using Crystal;
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
    /// <summary>
    /// Scene Demo: each framework demo component on its own object, wired as its demo scene would be. The UI
    /// lives under DemoCanvas; props, colliders, the decal and the server time fetch are world objects.
    /// </summary>
    public static class DemoScene
    {
        public const string Name = "Demo";

        public static void Build()
        {
            // The demo scenes run with the framework's debug categories on, so their logs show.
            LogWrap.DbgCrystal = LogWrap.DbgCapture = true;
            // Camera.main finds its camera by the MainCamera tag.
            B.Go("Main Camera", tag: "MainCamera").Add<Camera>();
            // With no parent, Ui makes a root object on layer 5, stretched from anchor (0,0) to
            // (1,1).
            GameObject canvas = B.Ui("DemoCanvas");
            canvas.Add<Text>("text", "Crystal demo");
            Transform ui = canvas.transform;
            Localisation(ui);
            Captures();
            Tweens(ui);
            Utilities(ui);
            World();

            GameObject input = B.Text(ui, "TxtInput").gameObject;
            // Add returns the XInputDemo it creates, so that component exists before it becomes
            // the button's target.
            Btn(ui, "BtnInputReset", input.Add<XInputDemo>(), "ResetData", "Reset input");
            Permissions(ui);

            // The local time server stands in for the public ones; the demo asks it over TCP (daytime).
            if (TimeServer.Server.Start()) ServerTime.ServerAddrTcp = TimeServer.Server.Address;
            B.Go("ServerTime").Add<ServerTimeDemo>("UseTcp", true);
        }

        static void Localisation(Transform ui)
        {
            LocText level = B.Loc(ui, "TxtLevel", "Level");
            // The demo holds the level text, and the two buttons below call its BtnLang and
            // BtnLevelInc.
            LocDemo demo = B.Ui("LocDemo", ui).Add<LocDemo>("LocLevel", level);
            Btn(ui, "BtnLang", demo, "BtnLang", "Next language");
            Btn(ui, "BtnLevel", demo, "BtnLevelInc", "Next level");
            B.Loc(ui, "TxtLanguage", "Language");
            // Unlike TxtLevel and TxtLanguage, this text is pinned to enUS through its Lang field.
            B.Text(ui, "TxtStatic").gameObject.Add<LocTextStatic>("Key", "Language", "RightToLeft", true, "Lang", Language.enUS);
            // Btn wires no listener when the target is null, so these buttons carry their language
            // only in a LocLang component.
            Btn(ui, "BtnEnglish", null, null, "English").gameObject.Add<LocLang>("Lang", Language.enUS);
            Btn(ui, "BtnArabic", null, null, "Arabic").gameObject.Add<LocLang>("Lang", Language.arSA);
            B.Text(ui, "TxtArabic").gameObject.Add<ArabicDemo>("Arabic", "مرحبا بالعالم", "LocKey", "ArabicDemo");
        }

        /// <summary>Key C saves the screen twice (Cap0.png, Screen0.png); the anim and chroma key run on call.</summary>
        static void Captures()
        {
            GameObject cap = B.Go("Capture");
            cap.Add<CaptureImg>();
            cap.Add<CaptureDemo>();
            B.Go("CaptureScreen").Add<CaptureScreen>("Filename", "Screen");
            B.Go("CaptureAnim").Add<CaptureAnim>("Count", 10);
            // An 8 by 8 texture needs 64 pixels, which is the length of px.
            var thumb = new Texture2D(8, 8) { name = "Thumb" };
            var px = new Color32[64];
            // Even indices get the first colour and odd ones the second. Each row starts at index
            // 8r, which is even, so column 0 always takes the first colour and the texture shows
            // vertical stripes.
            for (int i = 0; i < px.Length; i++) px[i] = i % 2 == 0 ? new Color32(0, 177, 64, 255) : new Color32(200, 50, 50, 255);
            thumb.SetPixels32(px);
            B.Go("ChromaKey").Add<ChromaKey>("Textures", new[] { thumb }, "Dir", Path.Combine(Application.persistentDataPath, "Thumbs"));
        }

        /// <summary>
        /// A popup whose ins fade, scale and slide it in, whose loops cycle its colour and whose outs fade
        /// and turn it away; the out event hides it. Key O shows and hides the on-screen display.
        /// </summary>
        static void Tweens(Transform ui)
        {
            GameObject popup = B.Ui("Popup", ui);
            popup.Add<Image>("sprite", B.Sprite("Panel"));
            B.Text(popup.transform, "TxtPopup", "Tweens");
            // Set runs its pairs in order after B.Tweens, so these InAlpha and OutAlpha values
            // replace the plain ones B.Tweens set, adding the open and close clips.
            TweenCollection twn = B.Tweens(popup, 0.3f, 0.3f).Set(
                "InAlpha", Tw.Alpha(0f, 1f, 0.3f).Set("OnStart", B.Clip("SfxOpen")),
                "InScale", Tw.Scale(Vector3.one * 0.5f, Vector3.one, 0.3f),
                "InPos", Tw.Pos(new Vector3(0f, -100f), Vector3.zero, 0.3f),
                "OutAlpha", Tw.Alpha(1f, 0f, 0.3f).Set("OnEnd", B.Clip("SfxClose")),
                "OutRot", Tw.Rot(Vector3.zero, new Vector3(0f, 0f, 90f), 0.3f),
                "LoopColor", Tw.Color(1f, new Color32(255, 255, 255, 255), new Color32(255, 220, 0, 255)));
            twn.OutEvent.AddPersistentListener(popup, "SetActive", false);
            Btn(popup.transform, "BtnLoop", twn, "RunTweenLoops", "Loop");
            Btn(popup.transform, "BtnClose", twn, "RunTweenOuts", "Close");

            GameObject osd = B.Ui("Osd", ui);
            TweenCollection twnOsd = B.Tweens(osd, inOnStart: false).Set("InScale", Tw.Scale(Vector3.zero, Vector3.one, 0.25f));
            // B.Tweens added this CanvasGroup. An alpha of 0 keeps the display unseen until its
            // ins run, because inOnStart is false.
            osd.GetComponent<CanvasGroup>().alpha = 0f;
            osd.Add<TextOsd>("TxtOsd", B.Text(osd.transform, "TxtOsd"), "TwnOsd", twnOsd);
            B.Ui("Fps", osd.transform).Add<FpsDisplay>("TxtCurr", B.Text(osd.transform, "TxtFps"), "TxtAvg", B.Text(osd.transform, "TxtFpsAvg"));
        }

        static void Utilities(Transform ui)
        {
            B.Text(ui, "TxtTimer").gameObject.Add<SimpleTimer>();
            B.Text(ui, "TxtDesktop", "Not on phones").gameObject.Add<PlatformDestroy>("Platforms", new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer });
            GameObject burst = B.Text(ui, "Burst", "Particles").gameObject;
            // The name/value pairs set the particle system's fields directly, as the inspector
            // would.
            burst.Add<ParticleSystem>("duration", 1f, "startLifetime", 0.5f);
            burst.Add<ParticleOneshot>();
            B.Text(ui, "Kept", "Kept across scenes").gameObject.Add<DontDestroy>();
            // The LoadLevel object is made inline and is the button's target.
            Btn(ui, "BtnMain", B.Go("Loader").Add<LoadLevel>("LevelName", Scenes.Main), "LoadAsync", "To Main");
        }

        /// <summary>One button per Android permission, cloned from a template prefab into a list.</summary>
        static void Permissions(Transform ui)
        {
            Button template;
            // Inside the Assets scope, the template button is made outside the scene, like
            // B.Prefab, with no parent.
            using (StandIn.Engine.Assets()) template = Btn(null, "BtnPermission", null, null, "");
            B.Ui("Permissions", ui).Add<TestAllPermissions>("baseButton", template, "content", B.Ui("PermissionList", ui).transform);
        }

        static void World()
        {
            var curve = ScriptableObject.CreateInstance<TweenCurve>();
            // One ease-in-out curve from (0,0) to (1,1) drives the rotate, scale and translate
            // props.
            curve.Curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            B.Go("PropRotate").Add<PropRotate>("Speed", new Vector3(0f, 90f, 0f));
            B.Go("PropRotateCurve").Add<PropRotateCurve>("Curve", curve, "LoopTime", 2f, "Offset", new Vector3(0f, 0f, 45f));
            B.Go("PropScale").Add<PropScale>("Curve", curve, "LoopTime", 2f, "Target", Vector3.one * 2f);
            B.Go("PropTranslate").Add<PropTranslate>("Curve", curve, "LoopTime", 2f, "Offset", Vector3.up);
            Prop("PropColor").Add<PropColor>("Colors", new[] { Color.red, Color.green, new Color(0f, 0f, 1f) }, "CycleTime", 1f);
            Prop("PropScroll").Add<PropScroll>("Speed", new Vector2(0.5f, 0f));

            B.Go("Floor").Add<BoxCollider>("size", new Vector3(10f, 0.2f, 10f));
            // The make action is empty and ui is false, so the decal prefab is a bare GameObject.
            GameObject decal = B.Prefab("Decal", go => { }, ui: false);
            // A LayerMask of -1 has every bit set, so the mask covers all layers.
            B.Go("DecalSource").At(0f, 2f).Add<SimpleDecal>("PfbDecal", decal, "Mask", (LayerMask)(-1), "ActivationType", SimpleDecal.Activation.OnStart);

            GameObject vol = B.Go("DebugVol").At(20f, 0f);
            vol.transform.localScale = Vector3.one * 2f;
            vol.Add<DebugVol>();
            // The collider sizes are set after DebugVol is added. With a local scale of 2, the box
            // of 1,2,3 spans 2,4,6 in the world, and the sphere's radius of 0.5 becomes 1.
            vol.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 3f);
            vol.GetComponent<SphereCollider>().radius = 0.5f;
        }

        /// <summary>A plain button, without the game's button effect, wired to a method.</summary>
        static Button Btn(Transform parent, string name, Object target, string method, string label)
        {
            // Unlike B.Button, Btn adds no Foot anchoring, icon or SelectableFx, so the button
            // stays stretched over its parent.
            GameObject go = B.Ui(name, parent);
            go.Add<Image>();
            Button b = go.Add<Button>();
            B.Text(go.transform, "Label", label);
            if (target != null) b.onClick.AddPersistentListener(target, method);
            return b;
        }

        static GameObject Prop(string name)
        {
            GameObject go = B.Go(name);
            // Each prop gets a renderer with its own new material.
            go.Add<MeshRenderer>().sharedMaterial = new Material();
            return go;
        }
    }
}
