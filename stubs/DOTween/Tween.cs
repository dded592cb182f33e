// Stand-in for DOTween's Tween (DG.Tweening): a value animated over game time on the engine's
// frame loop, with delay, relative end values, loops (Restart, Yoyo), update/complete callbacks
// and Kill. Eases OutQuad, as DOTween does by default (jumps run linear).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        static readonly List<Tween> active = new List<Tween>();

        static Tween()
        {
            Engine.Frame += UpdateAll;
            Engine.Resetting += active.Clear;
        }

        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action<bool> startup;   // captures start values (the flag: relative)
        readonly Action<float> apply;    // sets the value at a 0..1 position
        readonly bool linear;
        readonly int createdFrame;
        float delay, elapsed;
        int loops = 1;
        LoopType loopType;
        bool relative, started;
        Action onUpdate, onComplete;

        internal Tween(UnityEngine.Object target, float duration, Action<bool> startup, Action<float> apply, bool linear = false)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            this.linear = linear;
            createdFrame = Time.frameCount;
            active.Add(this);
        }

        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        /// <summary>Loops the tween (-1: forever); Restart jumps back to the start, Yoyo plays back.</summary>
        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops == 0 ? 1 : loops; this.loopType = loopType; return this; }
        /// <summary>Makes the end value an offset from the start value (only before the tween starts).</summary>
        public Tween SetRelative() { if (!started) relative = true; return this; }
        public Tween OnUpdate(Action action) { onUpdate = action; return this; }
        public Tween OnComplete(Action action) { onComplete = action; return this; }

        /// <summary>Stops the tween; with complete, first jumps it to its end and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (!active.Remove(this)) return;
            if (complete)
            {
                if (!started) { started = true; startup(relative); }
                Apply(loops < 0 ? duration : loops * duration);
                if (onComplete != null) onComplete();
            }
        }

        static void UpdateAll()
        {
            foreach (var tween in active.ToArray())
            {
                if (active.Contains(tween) && tween.createdFrame < Time.frameCount) tween.Advance(Time.deltaTime);
            }
        }

        void Advance(float dt)
        {
            if (target == null) { active.Remove(this); return; } // its object was destroyed
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
            }
            if (!started) { started = true; startup(relative); }
            elapsed += dt;
            bool done = loops >= 0 && elapsed >= loops * duration;
            Apply(done ? loops * duration : elapsed);
            if (onUpdate != null) onUpdate();
            if (done && active.Remove(this) && onComplete != null) onComplete();
        }

        void Apply(float time)
        {
            float t = 1;
            int loop = 0;
            if (duration > 0)
            {
                loop = Mathf.Min((int)(time / duration), loops < 0 ? int.MaxValue : loops - 1);
                t = Mathf.Clamp01((time - loop * duration) / duration);
            }
            else if (loops > 0) loop = loops - 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            apply(linear ? t : t * (2 - t));
        }
    }
}
