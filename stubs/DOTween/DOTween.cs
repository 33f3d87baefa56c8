// Stand-in for DOTween (DG.Tweening): the DOTween entry class, Tween/Tweener/Sequence, the enums and
// callback type the game names, the DG.Tweening.Core base class, and the manager that runs every tween
// on the engine stand-in's frame loop (UnityEngine.UnityHost.FrameHooks) with simulated time.
// Behaviour: a tween starts on the first frame update after it is created (a tween created during a
// frame's Update starts with no time elapsed; one created between frames gets that frame's deltaTime);
// its start value is read then. The value moves linearly from start to end over the duration (every
// Ease is linear here), takes the exact end value at the end, then OnComplete and, with autokill (the
// default), OnKill run. Duration 0 completes at that first update (same frame when created in Update),
// so callbacks chained after creation still run. Yoyo loops (incl. -1 = infinite) and Pause/Play are
// kept. A tween whose target has been destroyed (Unity null) is killed (OnKill runs, as in DOTween's
// safe mode) instead of throwing; an exception in a callback or setter is recorded in UnityHost.Errors
// and logged, as the engine stand-in does for its own calls, and the loop carries on.
// A tween appended to a Sequence does not run by itself: the sequence moves it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>Base class of Tween, as in DOTween. Nothing public; `using DG.Tweening.Core` (g29_end.cs:2) resolves to it.</summary>
    public abstract class ABSSequentiable
    {
        internal ABSSequentiable() { }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InBack, OutBack, InQuart, InFlash }

    public enum LoopType { Yoyo = 1 }

    public enum RotateMode { Fast = 0 }

    public static class DOTween
    {
        public static Sequence Sequence() => new DG.Tweening.Sequence();
    }

    /// <summary>A running tween or sequence. All control goes through the extension classes.</summary>
    public abstract class Tween : Core.ABSSequentiable
    {
        internal const double Eps = 1e-5;

        internal UnityEngine.Object target;
        internal double duration;          // one cycle (for a Sequence: the length of its layout)
        internal int loops = 1;            // -1 = infinite
        internal LoopType loopType = LoopType.Yoyo;
        internal bool autoKill = true;
        internal Ease ease = Ease.Linear;  // recorded only: every ease runs linear
        internal TweenCallback onComplete, onKill;
        internal Sequence owner;           // set when nested in a sequence
        internal bool active = true, playing = true, started, completed, visited;
        internal double position;          // time elapsed over all loops
        internal long cycle;               // loop the last Goto ended in
        internal readonly float createdAt;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = Math.Max(0, duration);
            createdAt = Time.time;
            TweenManager.Add(this);
        }

        /// <summary>Reads the start values (first update, or when a sequence first reaches it).</summary>
        internal abstract void Startup();

        /// <summary>Shows the state at cyclePos (0..duration) of one loop, played backwards when reversed.</summary>
        internal abstract void ApplyCycle(double cyclePos, bool reversed);

        internal double Span => loops < 0 ? duration : duration * Math.Max(1, loops);

        internal bool TargetGone => !ReferenceEquals(target, null) && target == null;

        bool Reversed(long c) => loopType == LoopType.Yoyo && loops != 1 && (c & 1) == 1;

        /// <summary>Moves to a total position (clamped to the last loop's end for finite loops).</summary>
        internal void Goto(double pos)
        {
            if (!started)
            {
                started = true;
                Startup();
                if (!active) return;
            }
            if (duration <= 0)
            {
                ApplyCycle(0, false);
                return;
            }
            long c = (long)Math.Floor(pos / duration);
            double cp = pos - c * duration;
            int total = Math.Max(1, loops);
            if (loops >= 0 && c >= total) { c = total - 1; cp = duration; }
            if (duration - cp < Eps) cp = duration;
            // Close every loop crossed since the last call (bounded, for huge steps on short loops).
            for (int guard = 0; cycle < c && active && guard < 10000; guard++)
            {
                ApplyCycle(duration, Reversed(cycle));
                cycle++;
                OnNewCycle();
            }
            cycle = c;
            if (!active) return;
            ApplyCycle(cp, Reversed(c));
        }

        internal virtual void OnNewCycle() { }

        /// <summary>Goes to the end of the last loop (for infinite loops: the end of the current one).</summary>
        internal void GotoEnd()
        {
            if (loops >= 0 || duration <= 0)
            {
                Goto(Span);
                return;
            }
            if (!started) Goto(0);
            if (active) ApplyCycle(duration, Reversed(cycle));
        }

        /// <summary>One frame of a top-level tween.</summary>
        internal void Update(double advance)
        {
            if (!active || !playing || completed || owner != null) return;
            if (TargetGone) { DoKill(); return; }
            position += advance;
            if (duration <= 0 || (loops >= 0 && position >= Span - Eps))
            {
                CompleteNow();
                return;
            }
            Goto(position);
        }

        /// <summary>Used by a sequence on its children: local time inside the child's span.</summary>
        internal void GotoNested(double local)
        {
            Goto(local);
            if (!active) return;
            bool atEnd = duration <= 0 || (loops >= 0 && local >= Span - Eps);
            if (atEnd && !completed)
            {
                completed = true;
                TweenManager.Fire(onComplete);
            }
            else if (!atEnd)
            {
                completed = false;
            }
        }

        /// <summary>Jumps to the end, runs OnComplete, then kills when autokill is on.</summary>
        internal void CompleteNow()
        {
            GotoEnd();
            if (!active) return;
            completed = true;
            position = loops < 0 ? position : Span;
            TweenManager.Fire(onComplete);
            if (autoKill && active) DoKill();
        }

        /// <summary>Kills the tween (and, for a sequence, its children) and runs OnKill.</summary>
        internal virtual void DoKill()
        {
            if (!active) return;
            active = false;
            playing = false;
            TweenManager.Fire(onKill);
        }
    }

    /// <summary>A tween of one value on one target.</summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        /// <param name="startup">reads the start value and returns the setter for a fraction 0..1 (1 = exact end)</param>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
            : base(target, duration)
        {
            this.startup = startup;
        }

        internal override void Startup() => apply = startup();

        internal override void ApplyCycle(double cyclePos, bool reversed)
        {
            double t = duration <= 0 || cyclePos >= duration ? 1 : cyclePos / duration;
            if (reversed) t = 1 - t;
            if (TargetGone)
            {
                if (owner == null) DoKill();
                return;
            }
            apply((float)t);
        }
    }

    /// <summary>Tweens, intervals and callbacks laid out in time; its children run only through it.</summary>
    public sealed class Sequence : Tween
    {
        struct Item
        {
            public double start;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();
        double lastP = -1;

        internal Sequence() : base(null, 0) { }

        internal bool CanAdd => active && !started;

        internal void AddTween(Tween t)
        {
            TweenManager.Remove(t);
            t.owner = this;
            items.Add(new Item { start = duration, tween = t });
            duration += t.Span;
        }

        internal void AddInterval(float interval) => duration += Math.Max(0, interval);

        internal void AddCallback(TweenCallback callback) =>
            items.Add(new Item { start = duration, callback = callback });

        internal override void Startup() { }

        internal override void OnNewCycle()
        {
            if (loopType != LoopType.Yoyo) lastP = -1;
        }

        static bool Reached(double at, double p) => at <= p + Eps;

        internal override void ApplyCycle(double cyclePos, bool reversed)
        {
            double p = reversed ? duration - cyclePos : cyclePos;
            double from = lastP;
            lastP = p;
            for (int i = 0; i < items.Count && active; i++)
            {
                Item it = items[i];
                if (it.tween != null)
                {
                    Tween c = it.tween;
                    if (!c.started && !Reached(it.start, p)) continue;
                    if (c.TargetGone)
                    {
                        DoKill();
                        return;
                    }
                    c.GotoNested(Math.Min(Math.Max(p - it.start, 0), c.Span));
                }
                else if (Reached(it.start, p) && !Reached(it.start, from))
                {
                    TweenManager.Fire(it.callback);
                }
            }
        }

        internal override void DoKill()
        {
            if (!active) return;
            active = false;
            playing = false;
            foreach (Item it in items)
                if (it.tween != null) it.tween.DoKill();
            TweenManager.Fire(onKill);
        }
    }

    /// <summary>Runs the top-level tweens once a frame from the engine stand-in's frame hooks.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static readonly Action updateHook = UpdateAll;
        static readonly Action resetHook = ResetAll;

        static TweenManager() => Register();

        static void Register()
        {
            if (!UnityHost.FrameHooks.Contains(updateHook)) UnityHost.FrameHooks.Add(updateHook);
            if (!UnityHost.ResetHooks.Contains(resetHook)) UnityHost.ResetHooks.Add(resetHook);
        }

        internal static void Add(Tween t)
        {
            Register();
            tweens.Add(t);
        }

        internal static void Remove(Tween t) => tweens.Remove(t);

        internal static int KillTarget(UnityEngine.Object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && t.owner == null && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        static void UpdateAll()
        {
            if (tweens.Count == 0) return;
            float dt = Time.deltaTime;
            float now = Time.time;
            // Tweens created while this runs (e.g. in an OnKill) start at the next frame.
            Tween[] snapshot = tweens.ToArray();
            foreach (Tween t in snapshot)
            {
                if (!t.active || t.owner != null) continue;
                double advance = dt;
                if (!t.visited)
                {
                    t.visited = true;
                    advance = Math.Min(dt, Math.Max(0, (double)now - t.createdAt));
                }
                try
                {
                    t.Update(advance);
                }
                catch (Exception e)
                {
                    Report(e);
                    t.DoKill();
                }
            }
            tweens.RemoveAll(t => !t.active || t.owner != null);
        }

        static void ResetAll()
        {
            foreach (Tween t in tweens) { t.active = false; t.playing = false; }
            tweens.Clear();
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        /// <summary>Like the engine's own frame loop: the error is recorded and logged, the loop goes on.</summary>
        static void Report(Exception e)
        {
            UnityHost.Errors.Add(e);
            UnityEngine.Debug.LogException(e);
        }
    }
}
