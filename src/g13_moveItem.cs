/*
 * Moves items between fixed slots and a tray (huapan) that steps between three heights. itemPos
 * holds each item's slot: values below 5 are fixed slots, and 5, 6 and 7 are the tray's three
 * places. Those places face fixed slots nowPos, nowPos+1 and nowPos+2. Tapping an item moves it
 * onto or off the tray when the target place is free, then check compares itemPos with answer and
 * calls OtherCheck on a full match.
 */
using DG.Tweening;
using UnityEngine;

public class g13_moveItem : baseGuizi
{
    public Transform huapan;
    public Transform items;

    public float[] huapanPos;
    public int[] answer;

    int[] itemPos = new int[3];
    int nowPos;
    /// <summary>
    /// isUp starts false and nowPos starts at 2, so the first tap on the tray moves it down.
    /// </summary>
    bool isUp;
    void Start()
    {
        NewEventInterface.AddOnEvent(huapan, move);

        for (int i = 0; i < items.childCount; i++)
        {
            NewEventInterface.AddOnEvent(items.GetChild(i), click, i);
        }

        itemPos[0] = 4;
        itemPos[1] = 2;
        itemPos[2] = 1;

        nowPos = 2;
    }

    void move(Transform go)
    {
        // The tray bounces between 0 and 2, going 2, 1, 0, 1, 2 and so on.
        if (nowPos == 0)
        {
            isUp = true;
        }
        if (nowPos == 2)
        {
            isUp = false;
        }

        if (isUp)
        {
            nowPos++;
        }
        else
        {
            nowPos--;
        }

        huapan.DOLocalMoveY(huapanPos[nowPos], 0.5f);

    }

    void click(Transform go, object[] obj)
    {
        // index is the item's child order under items, captured in Start. It therefore still names
        // the same item after reparenting changes the child order.
        int index = (int)obj[0];
        Sequence seq = DOTween.Sequence();
        if (go.parent == items)
        {
            // Only an item in one of the three slots facing the tray can board. For example, with
            // nowPos 1, an item at slot 2 has offset 1 and goes to tray place 6.
            if (itemPos[index] >= nowPos && itemPos[index] <= nowPos + 2)
            {
                int pos = itemPos[index] - nowPos;
                int toPos = 0;
                switch (pos)
                {
                    case 0:
                        toPos = 5;
                        break;
                    case 1:
                        toPos = 6;
                        break;
                    case 2:
                        toPos = 7;
                        break;
                }
                // Any item already in the target place blocks the move, and check is not
                // scheduled.
                for (int i = 0; i < itemPos.Length; i++)
                {
                    if (itemPos[i] == toPos)
                    {
                        return;
                    }
                }
                itemPos[index] = toPos;
                // SetParent keeps the world position, so the item holds its height and only slides
                // to X 0. As the tray's child, it then rides the tray's moves.
                go.SetParent(huapan);
                seq.Append(go.DOLocalMoveX(0, 0.5f));
            }
        }
        else
        {
            // Leaving the tray maps place 5, 6 or 7 back to the slot it faces now. For example,
            // with nowPos 0, place 7 returns to slot 2.
            int toPos = 0;
            if (itemPos[index] == 5)
            {
                toPos = nowPos;
            }
            else if (itemPos[index] == 6)
            {
                toPos = nowPos + 1;
            }
            else if (itemPos[index] == 7)
            {
                toPos = nowPos + 2;
            }
            for (int i = 0; i < itemPos.Length; i++)
            {
                if (itemPos[i] == toPos)
                {
                    return;
                }
            }
            itemPos[index] = toPos;
            go.SetParent(items);
            seq.Append(go.DOLocalMoveX(0, 0.5f));
        }
        seq.AppendCallback(check);

    }

    void check()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            if (itemPos[i] != answer[i])
            {
                return;
            }
        }
        OtherCheck();
    }
}
