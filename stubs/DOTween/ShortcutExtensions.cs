// Stand-in for DOTween (DG.Tweening) ShortcutExtensions: the Transform shortcuts the game calls
// (DOMove, DOLocalMove, DOLocalMoveX/Y, DOScale, DORotate, DOLocalRotate, DOShakePosition,
// DOShakeRotation, DOLocalJump) and DOKill. Start values are read when the tween starts; moves are linear.
// Rotations (RotateMode.Fast) take the shortest way per axis and end on the given angles. Shakes are a
// deterministic wobble (randomness is ignored) that fades out and ends on the start value. DOLocalJump
// arcs numJumps times of height jumpPower on y and ends on the end position.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = target.position;
                return t => target.position = TweenMath.Lerp(s, endValue, t);
            });

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return t => target.localPosition = TweenMath.Lerp(s, endValue, t);
            });

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                float s = target.localPosition.x;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(TweenMath.Lerp(s, endValue, t), p.y, p.z);
                };
            });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                float s = target.localPosition.y;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, TweenMath.Lerp(s, endValue, t), p.z);
                };
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = target.localScale;
                return t => target.localScale = TweenMath.Lerp(s, endValue, t);
            });

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = target.eulerAngles;
                Vector3 d = TweenMath.AngleDelta(s, endValue);
                return t => target.eulerAngles = t >= 1 ? endValue : TweenMath.Lerp(s, s + d, t);
            });

        /// <summary>
        /// The mode argument is ignored, so every mode turns the shortest way per axis. In DOTween,
        /// FastBeyond360 can turn past a full circle, and LocalAxisAdd adds the angles to the
        /// current rotation.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                Vector3 d = TweenMath.AngleDelta(s, endValue);
                return t => target.localEulerAngles = t >= 1 ? endValue : TweenMath.Lerp(s, s + d, t);
            });

        /// <summary>Kills the running tweens of this target, as DOKill does; complete: each first jumps to its end.</summary>
        public static int DOKill(this Component target, bool complete = false) => TweenManager.KillTarget(target, complete);

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return t =>
                {
                    Vector3 o = TweenMath.Shake(strength, duration, vibrato, fadeOut, t);
                    if (snapping) o = new Vector3((float)Math.Round(o.x), (float)Math.Round(o.y), (float)Math.Round(o.z));
                    target.localPosition = t >= 1 ? s : s + o;
                };
            });

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                return t => target.localEulerAngles = t >= 1 ? s : s + TweenMath.Shake(strength, duration, 10, true, t);
            });

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = Math.Max(1, numJumps);
            Sequence seq = new Sequence();
            seq.target = target;
            seq.AddTween(new Tweener(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return t =>
                {
                    if (t >= 1) { target.localPosition = endValue; return; }
                    Vector3 p = TweenMath.Lerp(s, endValue, t);
                    double f = t * jumps - Math.Floor(t * jumps);
                    target.localPosition = new Vector3(p.x, p.y + (float)(jumpPower * 4 * f * (1 - f)), p.z);
                };
            }));
            return seq;
        }
    }

    /// <summary>Linear interpolation with the exact end at t = 1, shortest angles, a deterministic shake.</summary>
    internal static class TweenMath
    {
        internal static float Lerp(float a, float b, float t) => t >= 1 ? b : a + (b - a) * t;

        internal static Vector2 Lerp(Vector2 a, Vector2 b, float t) =>
            t >= 1 ? b : new Vector2(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t));

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            t >= 1 ? b : new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));

        internal static Color Lerp(Color a, Color b, float t) =>
            t >= 1 ? b : new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));

        /// <summary>DOFade of any coloured target: the alpha moves from the value read when the tween starts.</summary>
        internal static Tweener Fade(UnityEngine.Object target, System.Func<Color> get, System.Action<Color> set, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                float s = get().a;
                return t =>
                {
                    Color c = get();
                    c.a = Lerp(s, endValue, t);
                    set(c);
                };
            });

        static float AngleDelta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        internal static Vector3 AngleDelta(Vector3 from, Vector3 to) =>
            new Vector3(AngleDelta(from.x, to.x), AngleDelta(from.y, to.y), AngleDelta(from.z, to.z));

        internal static Vector3 Shake(Vector3 strength, float duration, int vibrato, bool fadeOut, float t)
        {
            double shakes = Math.Max(1, Math.Round(Math.Max(1, vibrato) * Math.Max(duration, 0.1f)));
            double a = t * shakes * 2 * Math.PI;
            float k = fadeOut ? 1 - t : 1;
            return new Vector3(
                strength.x * k * (float)Math.Sin(a),
                strength.y * k * (float)Math.Sin(a * 1.3 + 1),
                strength.z * k * (float)Math.Sin(a * 0.7 + 2));
        }
    }
}
