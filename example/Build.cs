using System;
using Crystal;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// What the editor does for a scene or prefab: makes objects, adds components and sets their
    /// serialized fields, wires buttons to methods. Art is blank.
    /// </summary>
    public static class Build
    {
        public static GameObject Go(string name, Transform parent = null, string tag = null, int layer = 0)
        {
            var go = new GameObject(name);
            Place(go, parent, tag, layer);
            return go;
        }

        public static GameObject Ui(string name, Transform parent = null, string tag = null)
        {
            var go = new GameObject(name, typeof(RectTransform));
            Place(go, parent, tag, 5);
            return Anchor(go, Vector2.zero, new Vector2(1f, 1f), Vector2.zero);
        }

        /// <summary>Anchors an element in its parent, as the editor's rect tool does: panels fill their parent.</summary>
        public static GameObject Anchor(GameObject go, Vector2 min, Vector2 max, Vector2 size)
        {
            var rt = (RectTransform)go.transform;
            rt.anchorMin = min;
            rt.anchorMax = max;
            rt.sizeDelta = size;
            return go;
        }

        /// <summary>A button's place: a strip along the foot of its parent, clear of the open middle that a touch plays on.</summary>
        public static GameObject Foot(GameObject go)
        {
            ((RectTransform)go.transform).pivot = Vector2.zero;
            return Anchor(go, Vector2.zero, new Vector2(1f, 0f), new Vector2(0f, 40f));
        }

        static void Place(GameObject go, Transform parent, string tag, int layer)
        {
            if (parent != null) go.transform.SetParent(parent, false);
            if (tag != null) go.tag = tag;
            go.layer = layer;
        }

        /// <summary>Adds a component and sets its fields from name/value pairs.</summary>
        public static T Add<T>(this GameObject go, params object[] fields) where T : Component
        {
            T c = go.GetComponent<T>();
            if (c == null || typeof(T) != c.GetType()) c = go.AddComponent<T>();
            return c.Set(fields);
        }

        public static T Set<T>(this T target, params object[] fields)
        {
            for (int i = 0; i + 1 < fields.Length; i += 2) Engine.SetField(target, (string)fields[i], fields[i + 1]);
            return target;
        }

        public static GameObject At(this GameObject go, float x, float y, float z = 0f)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>A prefab: made outside every scene, cloned by Instantiate.</summary>
        public static GameObject Prefab(string name, Action<GameObject> make, bool ui = true)
        {
            using (Engine.Assets())
            {
                GameObject go = ui ? Ui(name) : Go(name);
                make(go);
                return go;
            }
        }

        /// <summary>A text; texts and pictures catch no touch, only buttons and the panels that block do.</summary>
        public static Text Text(Transform parent, string name, string text = "")
        {
            return Ui(name, parent).Add<Text>("text", text, "raycastTarget", false);
        }

        /// <summary>A text that shows a localised key.</summary>
        public static LocText Loc(Transform parent, string name, string key)
        {
            GameObject go = Text(parent, name).gameObject;
            return go.Add<LocText>("Key", key, "RightToLeft", true);
        }

        public static Image Image(Transform parent, string name, Sprite sprite = null)
        {
            return Ui(name, parent).Add<Image>("sprite", sprite, "raycastTarget", false);
        }

        /// <summary>A button wired to a method of a target, with a label and the button effect.</summary>
        public static Button Button(Transform parent, string name, Object target, string method, object arg = null, string label = null)
        {
            GameObject go = Foot(Ui(name, parent));
            go.Add<Image>();
            Button b = go.Add<Button>();
            RectTransform icon = (RectTransform)Ui("Icon", go.transform).transform;
            go.Add<SelectableFx>("TfmIcon", icon);
            if (label != null) Text(go.transform, "Label", label);
            if (target != null) b.onClick.AddPersistentListener(target, method, arg);
            return b;
        }

        /// <summary>The button's label shows a localised key.</summary>
        public static Button LocLabel(Button button, string key)
        {
            button.transform.Find("Label").gameObject.Add<LocText>("Key", key, "RightToLeft", true);
            return button;
        }

        /// <summary>A toggle whose tap flips it and calls the method.</summary>
        public static Toggle Toggle(Transform parent, string name, Object target = null, string method = null)
        {
            Button b = Button(parent, name, target, method);
            return b.gameObject.Add<Toggle>();
        }

        /// <summary>A UnityEvent wired to a method, as in the inspector.</summary>
        public static UnityEngine.Events.UnityEvent Event(Object target, string method, object arg = null)
        {
            var e = new UnityEngine.Events.UnityEvent();
            e.AddPersistentListener(target, method, arg);
            return e;
        }

        /// <summary>A menu that its tweens close: back and the close button run the outs, whose end hides it.</summary>
        public static TweenCollection Closing(GameObject menu, string closeLabel = "close")
        {
            TweenCollection twn = Tweens(menu);
            twn.OutEvent.AddPersistentListener(menu, "SetActive", false);
            Engine.SetField(menu.GetComponent<BackMenu>(), "EvtBack", Event(twn, "RunTweenOuts"));
            Button(menu.transform, "BtnClose", twn, "RunTweenOuts", label: closeLabel);
            return twn;
        }

        /// <summary>A slider whose change, where wired, calls the method.</summary>
        public static Slider Slider(Transform parent, string name, Object target = null, string method = null, float max = 1f)
        {
            Slider s = Ui(name, parent).Add<Slider>("maxValue", max);
            if (target != null) s.onValueChanged.AddPersistentListener(target, method);
            return s;
        }

        public static InputField Input(Transform parent, string name)
        {
            return Ui(name, parent).Add<InputField>();
        }

        public static Scrollbar Scrollbar(Transform parent, string name)
        {
            return Ui(name, parent).Add<Scrollbar>();
        }

        public static Sprite Sprite(string name) { return new Sprite { name = name }; }
        public static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

        /// <summary>A collection whose ins fade and scale the element in and whose outs fade it out.</summary>
        public static TweenCollection Tweens(GameObject go, float inTime = 0.25f, float outTime = 0.25f, bool outAfterIn = false, bool inOnStart = true)
        {
            go.Add<CanvasGroup>();
            return go.Add<TweenCollection>(
                "InAlpha", Tw.Alpha(0f, 1f, inTime),
                "OutAlpha", Tw.Alpha(1f, 0f, outTime),
                "OutAfterIn", outAfterIn,
                "InOnStart", inOnStart);
        }
    }

    /// <summary>Serialized tweens as the inspector would fill them.</summary>
    public static class Tw
    {
        public static TweenAlpha Alpha(float from, float to, float length, float delay = 0f)
        {
            return new TweenAlpha().Set("Enabled", true, "Length", length, "Delay", delay, "FromAlpha", from, "ToAlpha", to);
        }

        public static TweenScale Scale(Vector3 from, Vector3 to, float length, float delay = 0f)
        {
            return new TweenScale().Set("Enabled", true, "Length", length, "Delay", delay, "FromScale", from, "ToScale", to);
        }

        public static TweenPos Pos(Vector3 from, Vector3 to, float length, float delay = 0f)
        {
            return new TweenPos().Set("Enabled", true, "Length", length, "Delay", delay, "FromRelPos", from, "ToRelPos", to);
        }

        public static TweenRot Rot(Vector3 from, Vector3 to, float length, float delay = 0f)
        {
            return new TweenRot().Set("Enabled", true, "Length", length, "Delay", delay, "FromRelRot", from, "ToRelRot", to);
        }

        public static TweenColor Color(float length, params Color32[] colors)
        {
            return new TweenColor().Set("Enabled", true, "Length", length, "Colors", colors);
        }
    }
}
