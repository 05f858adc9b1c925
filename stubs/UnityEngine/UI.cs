// Stand-in for Unity's events and UI: UnityEvent (runtime listeners and the persistent ones the host
// wires), the UI widgets as plain data, CanvasGroup and the pointer interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unity's event and UI types kept to the fields and the few behaviours this game uses; the
    /// widgets draw nothing and raise no events of their own, except the slider's value setter.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>A call wired in the editor: a target object, a public method and its argument.</summary>
        [Serializable]
        internal class PersistentCall
        {
            public Object Target;
            public string Method;
            public object Argument;
        }

        [SerializeField] internal List<PersistentCall> persistent = new List<PersistentCall>();

        public int GetPersistentEventCount() { return persistent.Count; }
        public Object GetPersistentTarget(int index) { return persistent[index].Target; }
        public string GetPersistentMethodName(int index) { return persistent[index].Method; }

        /// <summary>What the editor's inspector does: wires a method of a target (host only).</summary>
        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            persistent.Add(new PersistentCall { Target = target, Method = method, Argument = argument });
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in persistent.ToArray())
            {
                if (call.Target == null) continue;
                object[] callArgs = call.Argument != null ? new[] { call.Argument } : args;
                // A method that takes nothing is called without the event's value, as the editor's void calls are.
                MethodInfo m = call.Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => x.Name == call.Method && (x.GetParameters().Length == callArgs.Length || x.GetParameters().Length == 0))
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                if (m == null)
                {
                    Debug.LogError("Persistent call " + call.Method + " not found on " + call.Target.name);
                    continue;
                }
                try { m.Invoke(call.Target, m.GetParameters().Length == 0 ? new object[0] : callArgs); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        internal object CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall c in persistent)
            {
                Object target = c.Target != null && map.TryGetValue(c.Target, out object t) ? (Object)t : c.Target;
                copy.persistent.Add(new PersistentCall { Target = target, Method = c.Method, Argument = c.Argument });
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction a in listeners.ToArray())
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> a in listeners.ToArray())
            {
                try { a(arg0); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public List<GameObject> hovered = new List<GameObject>();
        public Vector2 position;
    }
    /// <summary>Answers whether a pointer rests on a UI element: an active graphic taking raycasts whose screen rectangle holds it.</summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public bool IsPointerOverGameObject(int pointerId)
        {
            // Only touches are looked up, so a pointer id with no touch gives false here,
            // including the mouse's -1, which Unity answers from the mouse; the rectangle test
            // also ignores CanvasGroup settings.
            if (!Input.Touches.Exists(t => t.fingerId == pointerId)) return false;
            Vector2 point = Input.Touches.Find(t => t.fingerId == pointerId).position;
            return Runtime.LiveObjects().Where(g => g.activeInHierarchy && g.transform is RectTransform)
                .Any(g => g.GetComponents<UI.Graphic>().Any(c => c.enabled && c.raycastTarget) && ((RectTransform)g.transform).ScreenRect().Contains(point));
        }
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        /// <summary>Interactable, and no CanvasGroup above it forbids interaction.</summary>
        public bool IsInteractable()
        {
            if (!interactable) return false;
            // Every ancestor's CanvasGroup counts, as there is no ignoreParentGroups flag here; in
            // Unity a group with that flag set ends the walk, so groups above it no longer count.
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.gameObject.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1f;
        [Serializable] public class SliderEvent : Events.UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;
        /// <summary>A new value calls what is wired to the slider's change.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
    }

    public class LayoutElement : Behaviour
    {
        public float minHeight = -1f;
    }
}
