// Stand-in for DOTween Pro's DOTweenAnimation (namespace DG.Tweening): the inspector-configured tween
// component. The game only calls DOPlayBackwards() and reads `duration` (uiManager.cs:266-267, to hide
// the video button once the reversed show animation is over); nothing in src reads what the animation
// does to the object, and its settings live in the scene, so this plain version animates nothing: it
// keeps `duration` (DOTween Pro's default 1 s) and records the calls in playBackwardsCalls for a test.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;

        /// <summary>Stand-in record, not DOTween API: how many times DOPlayBackwards was called.</summary>
        public int playBackwardsCalls { get; private set; }

        public void DOPlayBackwards() => playBackwardsCalls++;
    }
}
