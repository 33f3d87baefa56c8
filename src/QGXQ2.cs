/*
 * On enable, moves tra to end over time, tweens to end again as a 1.2 × time hold, returns to
 * start and calls onOpen; isClick blocks reruns until then. Example: time 1 takes 3.2 s.
 */
using DG.Tweening;
using UnityEngine;

public class QGXQ2 : baseGuizi
{
    public Transform tra;
    public Vector2 start;
    public Vector2 end;
    public float time;
    public bool isClick = true;
    void OnEnable()
    {
         Click();
    }
    public void Click()
    {
        if (!isClick)
        {
            return;
        }
        isClick = false;

        tra.DOLocalMove(end, time).OnComplete(() =>
        {
            tra.DOLocalMove(end, time * 1.2f).OnComplete(() =>
            {
                tra.DOLocalMove(start, time).OnComplete(() =>
                {
                    isClick = true;
                    onOpen();
                });
            });

        });

    }

}
