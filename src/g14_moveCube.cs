/*
 * Moves pieces one step at a time between named slots under btns, while a turning pan swaps a
 * piece between slots "8" and "9". nowSele holds the name of the slot whose piece is selected, and
 * control blocks taps and turns while a 0.5 s tween runs. After each move, check lights green or
 * red for the first four slots, and calls OtherCheck once every one of them holds the piece of its
 * own name at a whole turn. OnEnable puts each piece back in its home slot at its starting angle.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class g14_moveCube : baseGuizi
{
    public Transform btns;
    public Transform pan;


    public Transform[] shows;

    /// <summary>
    /// Is 0 while slot "8" is in use and the pan sits at 0 degrees, and 1 while slot "9" is in use
    /// and the pan sits at -90 degrees.
    /// </summary>
    int rotateNum;


    string nowSele;

    bool control;
    void Start()
    {
        NewEventInterface.AddOnEvent(pan, rotate);

        for (int i = 0; i < btns.childCount; i++)
        {
            NewEventInterface.AddOnEvent(btns.GetChild(i), click);
        }

    }

    private void OnEnable()
    {
        nowSele = "";
        rotateNum = 0;
        btns.Find("9").gameObject.SetActive(false);
        btns.Find("8").gameObject.SetActive(true);
        pan.localEulerAngles = Vector3.zero;
        control = false;
        for (int i = 0; i < btns.childCount; i++)
        {
            if (btns.GetChild(i).childCount != 0)
            {
                Transform btn = btns.GetChild(i).GetChild(0);
                btn.GetChild(0).gameObject.SetActive(false);
                // Each piece returns by name to its home slot with its highlight (child 0) hidden.
                // Pieces "2", "3" and "4" start turned -90 degrees, so they fail check's angle
                // test at that angle.
                switch (btn.name)
                {
                    case "1":
                        btn.SetParent(btns.GetChild(0));
                        btn.localEulerAngles = Vector3.zero;
                        break;
                    case "2":
                        btn.SetParent(btns.GetChild(1));
                        btn.localEulerAngles = new Vector3(0, 0, -90);
                        break;
                    case "3":
                        btn.SetParent(btns.GetChild(3));
                        btn.localEulerAngles = new Vector3(0, 0, -90);
                        break;
                    case "4":
                        btn.SetParent(btns.GetChild(2));
                        btn.localEulerAngles = new Vector3(0, 0, -90);
                        break;
                }
                btn.localScale = new Vector3(1, 1, 1);
                btn.localPosition = Vector3.zero;
            }
        }
        // Runs check so the green and red markers match the reset layout.
        check();
    }
    void rotate(Transform go)
    {
        if (control)
        {
            return;
        }
        if (rotateNum == 0)
        {
            rotateNum = 1;
            btns.Find("9").gameObject.SetActive(true);
            btns.Find("8").gameObject.SetActive(false);
            // A selection on the outgoing slot follows to the incoming one, since the piece moves
            // with the turn.
            if (nowSele.Equals("8"))
            {
                nowSele = "9";
            }
        }
        else
        {
            rotateNum = 0;
            btns.Find("9").gameObject.SetActive(false);
            btns.Find("8").gameObject.SetActive(true);
            if (nowSele.Equals("9"))
            {
                nowSele = "8";
            }
        }
        // Reparents the piece in either of the two slots to the pan before turning, so it rotates
        // with the pan. The callback then drops it into the slot now in use.
        if (btns.Find("8").childCount != 0)
        {
            btns.Find("8").GetChild(0).SetParent(pan);
        }
        else if (btns.Find("9").childCount != 0)
        {
            btns.Find("9").GetChild(0).SetParent(pan);
        }
        Sequence seq = DOTween.Sequence();
        control = true;
        seq.Append(pan.DOLocalRotate(new Vector3(0, 0, rotateNum * -90), 0.5f, RotateMode.Fast));
        seq.AppendCallback(() =>
        {
            control = false;
            if (pan.childCount != 0)
            {
                if (rotateNum == 0)
                {
                    pan.GetChild(0).SetParent(btns.Find("8"));
                }
                else
                {
                    pan.GetChild(0).SetParent(btns.Find("9"));
                }
            }
        });
    }

    void click(Transform go)
    {
        if (control)
        {
            return;
        }
        // Tapping a filled slot selects it: every highlight is hidden, then this piece's highlight
        // is shown.
        if (go.childCount != 0)
        {
            for (int i = 0; i < btns.childCount; i++)
            {
                if (btns.GetChild(i).childCount != 0)
                {
                    btns.GetChild(i).GetChild(0).GetChild(0).gameObject.SetActive(false);
                }
            }
            go.GetChild(0).GetChild(0).gameObject.SetActive(true);
            nowSele = go.name;
        }
        else
        {
            if (nowSele.Equals(""))
            {
                return;
            }
            // An empty slot accepts the selected piece only from a linked slot. Slots "2" and "8"
            // are linked while rotateNum is 0, "6" and "9" while it is 1, and otherwise slots
            // whose numbers differ by one, such as "3" to "2" or "4". Slot names must parse as
            // integers for that last test.
            if (go.name.Equals("8") && nowSele.Equals("2") && rotateNum == 0)
            {
                move(go);
            }
            else if (go.name.Equals("9") && nowSele.Equals("6") && rotateNum == 1)
            {
                move(go);
            }
            else if (nowSele.Equals("8") && rotateNum == 0 && go.name.Equals("2"))
            {
                move(go);
            }
            else if (nowSele.Equals("9") && rotateNum == 1 && go.name.Equals("6"))
            {
                move(go);
            }
            else if (int.Parse(nowSele) == int.Parse(go.name) + 1 || int.Parse(nowSele) == int.Parse(go.name) - 1)
            {
                move(go);
            }
        }
    }

    void move(Transform toMove)
    {
        Sequence seq = DOTween.Sequence();
        control = true;
        // Reparents the piece at once, so nowSele follows it and its highlight stays on. control
        // is released when the slide ends, then check runs.
        Transform nowBtn = btns.Find(nowSele).GetChild(0);
        nowBtn.SetParent(toMove);
        nowSele = toMove.name;
        seq.Append(nowBtn.DOLocalMove(Vector3.zero, 0.5f));
        seq.AppendCallback(() => {
            control = false;
        });
        seq.AppendCallback(check);
    }

    void check()
    {
        // Scores only the first four children of btns, each shown through shows[i].
        for (int i = 0; i < 4; i++)
        {
            // The angle is rounded to whole degrees, so 359.99 counts as 0.
            if (btns.GetChild(i).childCount != 0 && btns.GetChild(i).GetChild(0).name.Equals(btns.GetChild(i).name) && Mathf.RoundToInt(btns.GetChild(i).GetChild(0).localEulerAngles.z) % 360 == 0)
            {
                shows[i].Find("green").gameObject.SetActive(true);
                shows[i].Find("red").gameObject.SetActive(false);
            }
            else
            {
                shows[i].Find("green").gameObject.SetActive(false);
                shows[i].Find("red").gameObject.SetActive(true);
            }
        }

        // Repeats the three tests above, and every slot must pass all of them.
        for (int i = 0; i < 4; i++)
        {
            if (btns.GetChild(i).childCount == 0)
            {
                return;
            }
            if (!btns.GetChild(i).GetChild(0).name.Equals(btns.GetChild(i).name))
            {
                return;
            }
            if (Mathf.RoundToInt(btns.GetChild(i).GetChild(0).localEulerAngles.z) % 360 != 0)
            {
                return;
            }
        }

        OtherCheck();
    }
}
