// Stand-in for the Unity engine's player loop: lifecycle messages found by name, coroutines,
// simulated time, end-of-frame destruction and scene loading. StandIn.Engine is the host's handle
// on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static int AssetDepth;
        internal static int LoadDepth;
        static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> DestroyQueue = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float FixedAccum;

        internal static IEnumerable<GameObject> LiveObjects() { return Objects.Where(g => !g.destroyed).ToArray(); }
        internal static IEnumerable<MonoBehaviour> LiveBehaviours() { return Behaviours.Where(b => !b.destroyed).ToArray(); }

        internal static void Register(GameObject go) { Objects.Add(go); }

        /// <summary>A clone joins the scene: its objects are registered, then the active ones wake.</summary>
        internal static void Adopt(GameObject root)
        {
            foreach (GameObject g in root.Walk(true).ToArray())
            {
                Objects.Add(g);
                Behaviours.AddRange(g.components.OfType<MonoBehaviour>());
            }
            if (LoadDepth == 0 && root.activeInHierarchy) Activate(root);
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (go.IsAsset) return;
            if (c is MonoBehaviour mb) Behaviours.Add(mb);
            if (LoadDepth == 0 && go.activeInHierarchy) ActivateComponent(c);
        }

        /// <summary>Awake and OnEnable on every component of the subtree that is active now.</summary>
        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in root.Walk(false).ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) ActivateComponent(c);
            }
        }

        static void ActivateComponent(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            c.OnActivated();
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Deactivate(GameObject root)
        {
            foreach (GameObject go in root.Walk(true).ToArray())
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    StopCoroutines(mb);
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Send(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool wasActive)
        {
            if (LoadDepth > 0) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        internal static void Reparented(GameObject go, SceneManagement.SceneRecord oldScene, bool wasActive)
        {
            bool wasAsset = oldScene == null;
            if (wasAsset && !go.IsAsset)
            {
                foreach (GameObject g in go.Walk(true)) if (!Objects.Contains(g)) Objects.Add(g);
            }
            HierarchyActiveChanged(go, wasActive);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || LoadDepth > 0 || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.enableCalled && mb.awoken)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.enableCalled)
            {
                mb.enableCalled = false;
                Send(mb, "OnDisable");
            }
        }

        #region Messages
        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
                if (found != null) break;
            }
            Methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method whatever its access; an exception is logged, as Unity does.</summary>
        internal static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine && name == "Start") StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        internal static void Broadcast(string name, params object[] args)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.isActiveAndEnabled && mb.awoken) Send(mb, name, args);
        }
        #endregion

        #region Frame
        internal static void Step(float realDelta)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = realDelta;
            Time.realtimeSinceStartup += realDelta;
            Time.deltaTime = realDelta * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManagement.SceneManager.ProcessPending();

            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }

            FixedAccum += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // No Time.maximumDeltaTime cap as in Unity: every whole fixed step the frame owes runs
            // here, however long the frame was.
            while (Time.fixedDeltaTime > 0 && FixedAccum >= Time.fixedDeltaTime)
            {
                FixedAccum -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                // Time.time keeps the frame's value during FixedUpdate here; in Unity it reads as
                // Time.fixedTime there.
                foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;

            foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
            ResumeCoroutines();
            foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "LateUpdate");
            ProcessDestroyQueue();
            Input.EndFrame();
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in Coroutines.Where(c => c.owner == owner && c.root == routine)) co.done = true;
        }
        internal static void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in Coroutines.Where(c => c.owner == owner)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            co.frame = Time.frameCount;
            co.waitUntil = -1f;
            co.waitFor = null;
            co.waitOp = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds w) { co.waitUntil = Time.time + w.seconds; return; }
                if (current is Coroutine other) { if (other.done) continue; co.waitFor = other; return; }
                if (current is AsyncOperation op) { if (op.isDone) continue; co.waitOp = op; return; }
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Any other yielded value, null included, waits one frame and resumes after the
                // next Update; there are no end-of-frame or fixed-update waits as Unity has.
                return;
            }
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine co in Coroutines.ToArray())
            {
                if (co.done || co.frame == Time.frameCount) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.waitUntil >= 0f && Time.time < co.waitUntil) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (co.waitOp != null && !co.waitOp.isDone) continue;
                Advance(co);
            }
            Coroutines.RemoveAll(c => c.done);
        }
        #endregion

        #region Destroy
        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null || obj.destroyed) return;
            DestroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        static void ProcessDestroyQueue()
        {
            for (int pass = 0; pass < 16 && DestroyQueue.Count > 0; pass++)
            {
                var due = DestroyQueue.Where(kv => kv.Key <= Time.time).ToList();
                if (due.Count == 0) break;
                foreach (var kv in due) DestroyQueue.Remove(kv);
                foreach (var kv in due) DestroyNow(kv.Value);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                GameObject[] all = go.Walk(true).ToArray();
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray()) Teardown(c);
                foreach (GameObject g in all) g.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c)
            {
                // A Transform is left in place silently; Unity logs an error that a Transform
                // component can't be destroyed.
                if (c is Transform) return;
                Teardown(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            Behaviours.RemoveAll(b => b.destroyed);
        }

        static void Teardown(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Send(mb, "OnDisable");
                }
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }
        #endregion

        /// <summary>Destroys every object of the scenes and forgets them (a new scene, or a new test).</summary>
        internal static void Clear(bool keepDontDestroy)
        {
            foreach (GameObject go in Objects.Where(g => g.transform.parent == null).ToArray())
            {
                if (keepDontDestroy && go.sceneRecord == SceneManagement.SceneManager.DontDestroyScene) continue;
                DestroyNow(go);
            }
            if (!keepDontDestroy)
            {
                Objects.Clear();
                Behaviours.Clear();
                Coroutines.Clear();
                DestroyQueue.Clear();
                FixedAccum = 0;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int frame;
        internal float waitUntil = -1f;
        internal Coroutine waitFor;
        internal AsyncOperation waitOp;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }
    }

    /// <summary>
    /// Only isDone is kept; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }
}
