// Stand-in for DOTween (DG.Tweening) ShortcutExtensions46, the uGUI shortcuts the game calls:
// Image.DOFade/DOColor, Text.DOFade/DOText, CanvasGroup.DOFade, RectTransform.DOSizeDelta. Values move
// linearly from the value read when the tween starts. DOText writes the end text character by
// character over the start text (start "" grows to the full text; an empty end text erases the start
// text from the front) and ends on exactly the end text.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            TweenMath.Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Color s = target.color;
                return t => target.color = TweenMath.Lerp(s, endValue, t);
            });

        public static Tweener DOFade(this Text target, float endValue, float duration) =>
            TweenMath.Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOText(this Text target, string endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                string s = target.text ?? "";
                string e = endValue ?? "";
                int len = Math.Max(s.Length, e.Length);
                return t =>
                {
                    if (t >= 1) { target.text = e; return; }
                    int n = Math.Min(len, (int)Math.Round(t * len));
                    target.text = e.Substring(0, Math.Min(n, e.Length)) + (n < s.Length ? s.Substring(n) : "");
                };
            });

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                float s = target.alpha;
                return t => target.alpha = TweenMath.Lerp(s, endValue, t);
            });

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Vector2 s = target.sizeDelta;
                return t => target.sizeDelta = TweenMath.Lerp(s, endValue, t);
            });
    }
}
