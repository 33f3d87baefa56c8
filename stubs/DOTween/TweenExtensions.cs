// Stand-in for DOTween (DG.Tweening) TweenSettingsExtensions and TweenExtensions: the settings, sequence
// building and control calls the game makes (SetEase, SetLoops, SetAutoKill, OnComplete, OnKill, Append,
// AppendCallback, AppendInterval, Kill, Complete, Pause, Play). As in DOTween they are extension methods,
// so calling them on a null or already killed tween does nothing (e.g. `tweener.Kill()` before any
// tween was made). A tween nested in a sequence is controlled by the sequence only.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>Recorded only: every ease runs linear in this stand-in.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) t.ease = ease;
            return t;
        }

        /// <summary>loops -1 = infinite. Ignored once the tween has started, as in DOTween.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || !t.active || t.started) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null && t.active) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        /// <summary>Runs when the tween is killed: by Kill, or by autokill on completion.</summary>
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onKill = action;
            return t;
        }

        /// <summary>Adds the tween at the end of the sequence; it stops running by itself.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s == null || !s.CanAdd || t == null || !t.active || t.owner != null || t == s) return s;
            s.AddTween(t);
            return s;
        }

        /// <summary>The callback runs when the sequence reaches the current end of its layout.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s == null || !s.CanAdd || callback == null) return s;
            s.AddCallback(callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s == null || !s.CanAdd) return s;
            s.AddInterval(interval);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Kills the tween (OnKill runs). complete: first jump to the end and run OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.owner != null) return;
            if (complete && !t.completed)
            {
                t.GotoEnd();
                if (!t.active) return;
                t.completed = true;
                TweenManager.Fire(t.onComplete);
            }
            t.DoKill();
        }

        /// <summary>Jumps to the end, runs OnComplete, and kills it if autokill is on. No effect with infinite loops.</summary>
        public static void Complete(this Tween t)
        {
            if (t == null || !t.active || t.owner != null || t.completed || t.loops < 0) return;
            t.CompleteNow();
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.owner == null) t.playing = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.owner == null) t.playing = true;
            return t;
        }
    }
}
