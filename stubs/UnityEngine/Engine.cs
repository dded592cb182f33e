// Not Unity API: the host-facing loop that stands in for the Unity player (Reset, Step, Run), with the
// lifecycle messages, coroutines and destroys it drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Raised each frame after coroutines, before LateUpdate (package stand-ins hook here); a handler's exception is logged.</summary>
        public static event Action Frame;
        /// <summary>Raised at the end of Reset (stand-ins with static state clear it here).</summary>
        public static event Action Resetting;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Behaviour> Live = new List<Behaviour>();
        internal static readonly List<Collider2D> Colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> Bodies = new List<Rigidbody2D>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();

        /// <summary>Drops every object without messages, sets Time to 0, reseeds Random, then raises Resetting.</summary>
        public static void Reset()
        {
            foreach (var go in Objects.ToArray())
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            Objects.Clear(); Live.Clear(); Colliders.Clear(); Bodies.Clear();
            routines.Clear(); destroys.Clear();
            Physics2D.Reset();
            Time.Reset();
            Random.InitState(0);
            Resetting?.Invoke();
        }

        /// <summary>One frame: Time, Start, 2D physics, Update, coroutines, Frame, LateUpdate, destroys.</summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.timeD += Time.deltaTime;

            foreach (var b in Live.ToArray())
                if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            // Physics runs once per frame with the frame's delta time, and FixedUpdate is never
            // sent. Unity steps physics at Time.fixedDeltaTime, zero or more times a frame, and
            // calls FixedUpdate before each step.
            Physics2D.Simulate(Time.deltaTime);
            foreach (var b in Live.ToArray())
                if (b.live && b.started) Send(b, "Update");
            foreach (var c in routines.ToArray())
                if (!c.done && Ready(c)) Advance(c);
            if (Frame != null)
                foreach (Action h in Frame.GetInvocationList())
                    try { h(); } catch (Exception e) { LogException(e); }
            foreach (var b in Live.ToArray())
                if (b.live && b.started) Send(b, "LateUpdate");
            for (int n = 0; n < 10; n++)
            {
                var due = destroys.FindAll(d => d.Value <= Time.timeD + 1e-6);
                if (due.Count == 0) break;
                destroys.RemoveAll(d => d.Value <= Time.timeD + 1e-6);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        /// <summary>Steps frames of 1/60 s until the given game time has passed.</summary>
        public static void Run(float seconds) => Run(seconds, 1f / 60f);
        public static void Run(float seconds, float dt)
        {
            int n = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < n; i++) Step(dt);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The message method as Unity finds it: declared on the most-derived type, private ones too.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
            return methods[(type, name)] = m;
        }

        /// <summary>Sends a message; an exception is logged and play goes on, as in Unity.</summary>
        internal static void Send(Component target, string name, object arg = null)
        {
            var m = FindMessage(target.GetType(), name);
            if (m == null) return;
            try
            {
                var ps = m.GetParameters();
                var r = m.Invoke(target, ps.Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (ArgumentException e) { LogException(e); }
        }
        internal static void LogException(Exception e) => Console.Error.WriteLine(e);

        // ---- lifecycle ----
        internal static void Register(Component c)
        {
            if (c is Collider2D col) Colliders.Add(col);
            if (c is Rigidbody2D rb) Bodies.Add(rb);
        }

        /// <summary>Brings a behaviour in line with its object's state: Awake once when active, OnEnable/OnDisable on change.</summary>
        internal static void Refresh(Behaviour b)
        {
            if (b.destroyed) return;
            bool act = b.go.activeInHierarchy;
            if (act && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                if (b.destroyed) return;
                act = b.go.activeInHierarchy;
            }
            bool should = act && b.on;
            if (should && !b.live) { b.live = true; Live.Add(b); Send(b, "OnEnable"); }
            else if (!should && b.live) { b.live = false; Live.Remove(b); Send(b, "OnDisable"); }
        }

        /// <summary>After an object's activity may have changed: refreshes the behaviours of its whole subtree.</summary>
        internal static void RefreshTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.components.ToArray()) if (c is Behaviour b) Refresh(b);
            if (!go.activeInHierarchy) routines.RemoveAll(r => StopIf(r, r.owner.go == go));
            foreach (var child in go.tf.children.ToArray()) RefreshTree(child.go);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Subtree(go, tree);
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray()) if (c is Behaviour b && b.live) { b.live = false; Live.Remove(b); Send(b, "OnDisable"); }
                routines.RemoveAll(r => StopIf(r, tree.Contains(r.owner.go)));
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray()) if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                go.tf.parentTf?.children.Remove(go.tf);
                go.tf.parentTf = null;
                foreach (var g in tree) { g.destroyed = true; Objects.Remove(g); foreach (var c in g.components) Forget(c); }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b)
                {
                    if (b.live) { b.live = false; Live.Remove(b); Send(b, "OnDisable"); }
                    routines.RemoveAll(r => StopIf(r, r.owner == (object)b));
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.go.components.Remove(c);
                Forget(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }
        static void Subtree(GameObject go, List<GameObject> l) { l.Add(go); foreach (var c in go.tf.children) Subtree(c.go, l); }
        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) { b.live = false; Live.Remove(b); }
            if (c is Collider2D col) Colliders.Remove(col);
            if (c is Rigidbody2D rb) Bodies.Remove(rb);
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(e);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner) => routines.RemoveAll(r => StopIf(r, r.owner == (object)owner));
        static bool StopIf(Coroutine r, bool stop) { if (stop) r.done = true; return stop; }

        static bool Ready(Coroutine c)
        {
            if (c.yieldFrame >= Time.frameCount) return false;
            if (c.wait is WaitForSeconds) return Time.timeD + 1e-5 >= c.resumeAt;
            if (c.wait is Coroutine k) return k.done;
            return true;
        }

        /// <summary>Runs the routine up to its next yield; a yielded IEnumerator runs nested, a yielded Coroutine is awaited.</summary>
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; c.stack.Clear(); }
                if (c.done) return;
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    c.done = true;
                    routines.Remove(c);
                    // Routines awaiting this one go on in the same frame, as in Unity.
                    foreach (var w in routines.ToArray()) if (!w.done && w.wait == c) Advance(w);
                    return;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine k && k.done) continue;
                c.wait = y;
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds delay) c.resumeAt = Time.timeD + delay.seconds;
                return;
            }
        }
    }
}
