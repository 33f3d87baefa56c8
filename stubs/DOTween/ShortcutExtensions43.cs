// Stand-in for DOTween (DG.Tweening) ShortcutExtensions43: SpriteRenderer.DOFade, the one Unity 4.3
// (2D) shortcut the game calls. The alpha moves linearly from the value read when the tween starts.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions43
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            TweenMath.Fade(target, () => target.color, c => target.color = c, endValue, duration);
    }
}
