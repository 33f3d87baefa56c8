using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class g29_end : MonoBehaviour
{
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        Sequence pSequence = DOTween.Sequence();
        // Moves on to the next level once the set delay has passed after this object starts.
        pSequence.AppendInterval(time);
        pSequence.AppendCallback(() =>
        {
            GameManager.passLevel(GameManager.cur_level+1);
        });
    }


    // Update is called once per frame
    void Update()
    {

    }
}
