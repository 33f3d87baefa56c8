/*
 * Sweeps a marker (item) up and down without end; the player must stop it inside a band. The
 * button pauses the sweep, flashes, and calls OtherCheck if the marker's local Y lies within min
 * and max inclusive. Otherwise the sweep resumes after the 0.4 s flash. over ignores presses until
 * a miss resumes the sweep, and it stays set after a hit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class g18_click : baseGuizi
{
    public Transform item;
    public Transform btn;


    public float min;
    public float max;

    Tweener tweener;

    bool over;
    void Start()
    {
        NewEventInterface.AddOnEvent(btn, click);
        control("start");
    }



    void click(Transform go)
    {
        if (over)
        {
            return;
        }
        over = true;
        control("pause");
        Sequence seq = DOTween.Sequence();
        seq.Append(btn.GetComponent<Image>().DOFade(1, 0.2f));
        seq.Append(btn.GetComponent<Image>().DOFade(0, 0.2f));
        if (item.localPosition.y >= min && item.localPosition.y <= max)
        {
            seq.AppendCallback(OtherCheck);
        }
        else
        {
            seq.AppendCallback(()=> {
                over = false;
                control("play");
            });
        }

    }

    void control(string cont)
    {
        switch (cont)
        {
            case "start":
                // Sweeps linearly from the start Y to 404 and back; auto-kill is off so later
                // Pause and Play calls still reach this tweener.
                tweener = item.DOLocalMoveY(404, 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                tweener.SetAutoKill(false);
                break;
            case "pause":
                tweener.Pause();
                break;
            case "play":
                tweener.Play();
                break;
        }

    }

}
