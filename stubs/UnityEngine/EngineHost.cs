// Stand-in for the Unity player loop (not the engine): it runs the project's MonoBehaviours as
// Unity does, with Awake/OnEnable on first activation, Start before the first Update, Update,
// coroutines, tweens, end-of-frame coroutines and deferred destroys on a simulated fixed-step
// frame. Stand-in-only: the host builds the scene between BeginScene and EndScene, feeds input
// and runs frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Every frame advances game time by this fixed step, where Unity's frame time varies with
        /// real elapsed time.
        /// </summary>
        public const float FrameStep = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> pendingDestroys = new List<Object>();
        static List<Behaviour> pendingStarts = new List<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static bool endOfFrame;
        public static int frameCount;
        public static bool QuitRequested;

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        public static void BeginScene() { loading = true; }

        // Objects built while loading are wired before any Awake, as in a loaded scene.
        public static void EndScene()
        {
            loading = false;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Awaken(b);
        }

        // The end of the scene when the player quits: every live object is destroyed, so OnDisable
        // and OnDestroy run as in Unity.
        public static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / FrameStep) && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            // This frame loop calls only Start and Update on behaviours; FixedUpdate and
            // LateUpdate, which Unity also calls each frame, are not called here.
            frameCount++;
            Time.Advance(FrameStep);
            Input.SendMouseEvents();
            RunStarts();
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            RunCoroutines(false);
            DG.Tweening.DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
            endOfFrame = true;
            RunCoroutines(true);
            endOfFrame = false;
            foreach (Object o in pendingDestroys.ToArray()) DestroyNow(o);
            pendingDestroys.Clear();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                var list = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (Behaviour b in list)
                    if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
            }
        }

        internal static void Call(Behaviour b, string message)
        {
            MethodInfo m = Message(b.GetType(), message);
            if (m == null) return;
            // A Start or other message declared to return IEnumerator is only invoked and its
            // enumerator dropped, so its body never runs, unlike Unity, which starts it as a
            // coroutine.
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static MethodInfo Message(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return messages[(type, message)] = found;
        }

        internal static void Activated(GameObject go)
        {
            if (go.activeInHierarchy) ActivationChanged(go, true);
        }

        internal static void Awaken(Component c)
        {
            if (loading || !(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) EnabledChanged(b, true);
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (on)
            {
                if (!b.started) pendingStarts.Add(b);
                Call(b, "OnEnable");
            }
            else
            {
                Call(b, "OnDisable");
            }
        }

        // Awake and OnEnable when an object becomes active in the hierarchy, OnDisable and the end of
        // its coroutines when it stops being so.
        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (loading) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed || go.activeInHierarchy != active) continue;
                if (active) Awaken(b);
                else
                {
                    StopCoroutines(b);
                    if (b.awoken && b.enabled) EnabledChanged(b, false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && !child.gameObject.destroyed && go.activeInHierarchy == active) ActivationChanged(child.gameObject, active);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                DestroyTree(go);
                go.transform.SetParentSilently(null);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) EnabledChanged(b, false);
                Destroyed(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray()) Destroyed(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Destroyed(Component c)
        {
            if (c is Behaviour b)
            {
                StopCoroutines(b);
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
            components.Remove(c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (System.Threading.Thread.CurrentThread.Name == AndroidJavaObject.UiThreadName)
                throw new InvalidOperationException("StartCoroutine can only be called from the main thread.");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner) c.stopped = true;
        }

        static void RunCoroutines(bool atEndOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.stopped && !c.done && Ready(c, atEndOfFrame)) Step(c);
            coroutines.RemoveAll(c => c.stopped || c.done);
        }

        static bool Ready(Coroutine c, bool atEndOfFrame)
        {
            object w = c.waitingFor;
            if (w is WaitForEndOfFrame) return atEndOfFrame && c.yieldFrame <= frameCount && !(c.yieldFrame == frameCount && c.yieldedAtEnd);
            if (atEndOfFrame || c.yieldFrame >= frameCount) return false;
            if (w is WaitForSeconds s) return Time.time + 1e-4f >= c.yieldTime + s.seconds;
            if (w is CustomYieldInstruction y) return !y.keepWaiting;
            if (w is Coroutine other) return other.done || other.stopped;
            return true;
        }

        static void Step(Coroutine c)
        {
            while (!c.stopped)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (c.stopped) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                if (current is CustomYieldInstruction y && !y.keepWaiting) continue;
                c.waitingFor = current;
                c.yieldFrame = frameCount;
                c.yieldedAtEnd = endOfFrame;
                c.yieldTime = Time.time;
                return;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal int yieldFrame;
        internal bool yieldedAtEnd, stopped, done;
        internal float yieldTime;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        /// <summary>
        /// Measured against the simulated clock, which advances one FrameStep per frame, not
        /// against wall-clock time as in Unity.
        /// </summary>
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    public static class Time
    {
        /// <summary>
        /// Plain fields here, so any code can set them; in Unity only timeScale among these is
        /// settable.
        /// </summary>
        public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup, timeSinceLevelLoad;
        public static float timeScale = 1f;
        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            // Realtime also advances by the fixed step, so it ignores timeScale as in Unity but
            // counts simulated frames rather than elapsed wall-clock time.
            realtimeSinceStartup += step;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // Input fed by the host one frame at a time.
    public static class Input
    {
        static List<Touch> touches = new List<Touch>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Vector2? mouseDown;

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        public static void FeedTouch(Touch touch) { touches.Add(touch); }
        public static void FeedKey(KeyCode key) { keys.Add(key); }
        public static void FeedMouseDown(Vector2 screenPosition) { mouseDown = screenPosition; }

        internal static void EndFrame()
        {
            touches.Clear();
            keys.Clear();
        }

        // OnMouseDown goes to the object whose collider lies under the pointer.
        internal static void SendMouseEvents()
        {
            if (mouseDown == null || Camera.main == null) return;
            Vector2 point = Camera.main.ScreenToWorldPoint(mouseDown.Value);
            mouseDown = null;
            // Only a 2D box collider can receive the click here; Unity also sends OnMouseDown
            // through other 2D and 3D colliders.
            BoxCollider2D hit = Physics2D.ColliderAt(point);
            if (hit == null) return;
            foreach (MonoBehaviour b in hit.GetComponents<MonoBehaviour>())
                if (b.enabled) EngineHost.Call(b, "OnMouseDown");
        }
    }
}
