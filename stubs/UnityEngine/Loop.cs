// Stand-in for UnityEngine's message dispatch, frame loop, Time and coroutines (own code, written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal string method; internal IEnumerator root;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait; internal float until; internal bool done; internal int yieldFrame;
        internal void Stop() { done = true; Engine.routines.Remove(this); }
    }
    public class AsyncOperation : YieldInstruction
    {
        internal float _progress; internal bool _done; internal Action complete;
        public bool isDone { get { return _done; } }
        public float progress { get { return _progress; } }
        /// <summary>
        /// Fixed at true with no setter, unlike Unity, so progress never holds at 0.9. Frame adds
        /// 0.3 each frame, giving 0.3, 0.6, 0.9, then 1.0 and done on the fourth frame.
        /// </summary>
        public bool allowSceneActivation { get { return true; } }
    }

    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.delta; } }
        public static float realtimeSinceStartup { get { return Engine.realtime; } }
        /// <summary>
        /// timeScale and maximumDeltaTime are read-only here. In Unity both can be set, and
        /// 0.3333333 is only Unity's default maximum.
        /// </summary>
        public static float timeScale { get { return Engine.timeScale; } }
        public static float maximumDeltaTime { get { return 0.3333333f; } }
    }

    public static partial class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal class Inv { public MonoBehaviour owner; public string method; public float at, rate; }
        internal static List<Inv> invokes = new List<Inv>();
        internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static List<AsyncOperation> ops = new List<AsyncOperation>();
        internal static float time, delta, unscaledDelta, realtime, levelTime, timeScale = 1;
        internal static int frame;
        internal static bool inFrame;

        // ---- reflection messages ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        internal static MethodInfo[] Methods(Type t, string name)
        {
            Dictionary<string, MethodInfo[]> d;
            if (!cache.TryGetValue(t, out d)) cache[t] = d = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] r;
            if (!d.TryGetValue(name, out r))
            {
                var l = new List<MethodInfo>();
                for (Type b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Component); b = b.BaseType)
                    foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !l.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
                d[name] = r = l.ToArray();
            }
            return r;
        }
        static MethodInfo Pick(Component c, string name, object arg)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Methods(c.GetType(), name))
            {
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 0) { if (arg == null) return m; if (zero == null) zero = m; }
                else if (arg == null || p[0].ParameterType.IsInstanceOfType(arg)) { if (arg != null) return m; if (one == null) one = m; }
            }
            return zero ?? one;
        }
        static object Call(MethodInfo m, object target, object arg)
        {
            ParameterInfo[] p = m.GetParameters();
            object[] a = p.Length == 0 ? null : new[] { arg ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) };
            try { return m.Invoke(target, a); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return null;
        }
        internal static void Report(Exception e)
        {
            if (e is System.Threading.ThreadAbortException) return;
            Debug.LogException(e);
            // With ThrowExceptions set, the error propagates out of the engine wrapped in a new
            // exception, whereas Unity only logs exceptions thrown by scripts.
            if (ThrowExceptions) throw new Exception("Exception in game code: " + e.Message, e);
        }
        /// <summary>Calls method `name` on c (0 or 1 parameter); returns its result.</summary>
        internal static object Invoke(Component c, string name, object arg, bool log = false)
        {
            MethodInfo m = Pick(c, name, arg);
            if (m == null) { if (log) Debug.LogError("Method " + name + " not found on " + c.GetType().Name); return null; }
            return Call(m, c, arg);
        }
        internal static bool Send(GameObject g, string name, object arg)
        {
            bool any = false;
            foreach (Component c in g.comps.ToArray())
            {
                if (c._destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Pick(c, name, arg);
                if (m == null) continue;
                any = true; object r = Call(m, c, arg);
                if (r is IEnumerator && m.ReturnType == typeof(IEnumerator)) StartRoutine((MonoBehaviour)c, (IEnumerator)r, null);
            }
            return any;
        }
        static void Message(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo[] ms = Methods(c.GetType(), name);
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0)
                {
                    object r = Call(m, c, null);
                    if (r is IEnumerator && c.go != null && c.go.activeInHierarchy) StartRoutine((MonoBehaviour)c, (IEnumerator)r, null);
                    return;
                }
        }
        internal static void Broadcast(string name, object arg)
        {
            foreach (GameObject g in objects.ToArray()) if (g.activeInHierarchy) Send(g, name, arg);
        }

        // ---- activation ----
        internal static void Activate(Component c)
        {
            if (!c.awoken) { c.awoken = true; Message(c, "Awake"); }
            if (c._destroyed || !c.go.activeInHierarchy) return;
            var b = c as Behaviour;
            if (b != null && b._enabled && !b.onEnabled) { b.onEnabled = true; Message(c, "OnEnable"); }
        }
        static void Deactivate(Component c)
        {
            if (c.onEnabled) { c.onEnabled = false; Message(c, "OnDisable"); }
            if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c);
        }
        internal static void Refresh(Behaviour b)
        {
            if (b.go == null || !b.go.activeInHierarchy || b._destroyed) return;
            if (b._enabled) Activate(b);
            else if (b.onEnabled) { b.onEnabled = false; Message(b, "OnDisable"); }
        }
        internal static void Refresh(GameObject g)
        {
            if (g.isAsset || g._destroyed) return;
            bool now = g.activeInHierarchy;
            if (now != g.wasActive)
            {
                g.wasActive = now;
                foreach (Component c in g.comps.ToArray())
                {
                    if (c._destroyed) continue;
                    if (now) { if (g.activeInHierarchy) Activate(c); } else Deactivate(c);
                }
            }
            foreach (Transform t in g.transform.children.ToArray()) Refresh(t.go);
        }

        // ---- invokes and coroutines ----
        internal static void AddInvoke(MonoBehaviour o, string m, float t, float rate) { invokes.Add(new Inv { owner = o, method = m, at = time + t, rate = rate }); }
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string method)
        {
            if (e == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, method = method, root = e };
            c.stack.Push(e); routines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopRoutines(MonoBehaviour o) { foreach (Coroutine c in routines.ToArray()) if (c.owner == o) c.Stop(); }
        static void Advance(Coroutine c)
        {
            c.wait = null;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek(); bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { c.Stop(); Report(e); return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); if (c.stack.Count == 0) { c.Stop(); return; } continue; }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) c.until = time + ((WaitForSeconds)y).seconds;
                c.wait = y ?? c; c.yieldFrame = frame; return;
            }
        }
        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.yieldFrame >= frame) return false;
            if (w is WaitForSeconds) return time >= c.until;
            if (w is Coroutine && w != c) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }
        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || c.owner.go == null || !c.owner.go.activeInHierarchy) { c.Stop(); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        // ---- frame ----
        internal static void Frame(float dt)
        {
            inFrame = true;
            try
            {
                // No FixedUpdate or physics step is run in this loop, unlike Unity.
                frame++;
                unscaledDelta = dt; realtime += dt;
                delta = Math.Min(dt, Time.maximumDeltaTime) * timeScale; time += delta;
                GameObject[] gos = objects.ToArray();
                var list = new List<MonoBehaviour>();
                foreach (GameObject g in gos) foreach (Component c in g.comps) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
                foreach (MonoBehaviour b in list) if (Live(b) && !b.started) { b.started = true; Message(b, "Start"); }
                foreach (MonoBehaviour b in list) if (Live(b) && b.started) Message(b, "Update");
                foreach (Inv i in invokes.ToArray())
                {
                    if (!invokes.Contains(i) || i.at > time) continue;
                    if (!i.owner) { invokes.Remove(i); continue; }
                    if (i.rate > 0) i.at += Math.Max(i.rate, 1e-4f); else invokes.Remove(i);
                    Invoke(i.owner, i.method, null, true);
                }
                RunRoutines(false);
                foreach (MonoBehaviour b in list) if (Live(b) && b.started) Message(b, "LateUpdate");
                GUI.drawn.Clear();
                // OnGUI runs once per frame here; Unity calls it at least twice, for the layout
                // and repaint events.
                foreach (MonoBehaviour b in list) if (Live(b) && b.started) Message(b, "OnGUI");
                foreach (AsyncOperation op in ops.ToArray())
                {
                    op._progress = Math.Min(op._progress + 0.3f, op.allowSceneActivation ? 1f : 0.9f);
                    if (op._progress >= 1f) { ops.Remove(op); if (op.complete != null) op.complete(); op._done = true; }
                }
                RunRoutines(true);
                foreach (var d in doomed.ToArray()) if (d.Value <= time) { doomed.Remove(d); DestroyNow(d.Key); }
                while (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadNow(l); }
            }
            finally { inFrame = false; Input.EndFrame(); }
        }
        static bool Live(MonoBehaviour b) { return !b._destroyed && b._enabled && b.go != null && b.go.activeInHierarchy; }
    }
}
