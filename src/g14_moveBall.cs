/*
 * Moves balls between button slots, each holding a ball as its child. Tapping a filled slot sends
 * its ball to the lowest-index empty slot, then check tests the layout against answer, where
 * "none" marks a slot that must be empty. OtherCheck runs only on a full match and only when
 * GetCanOp returns true.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class g14_moveBall : baseGuizi
{
    public Transform[] btns;
    public string[] answer;
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
    }

    void click(Transform go)
    {
        if (go.childCount == 0)
        {
            return;
        }
        // If no slot is empty, the tap does nothing.
        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i].childCount == 0)
            {
                Transform tr = go.GetChild(0);
                tr.SetParent(btns[i]);
                Sequence seq = DOTween.Sequence();
                seq.Append(tr.DOLocalMove(Vector3.zero, 0.5f));
                seq.AppendCallback(check);
                break;
            }
        }
    }

    void check()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            if (btns[i].childCount == 0 && !answer[i].Equals("none"))
            {
                return;
            }
            if (btns[i].childCount != 0 && !answer[i].Equals(btns[i].GetChild(0).name))
            {
                return;
            }
        }

        if (GetCanOp())
        {
            OtherCheck();
        }
    }
}
