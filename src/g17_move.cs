/*
 * Moves pieces between slots that are this object's children, one selected piece at a time.
 * Tapping a filled slot selects it. Tapping an empty slot moves the selected piece there if the
 * slot's name contains the first character of the selected slot's name, or if the two slot numbers
 * differ by one. When the 0.5 s slide ends, check calls OtherCheck if each slot named with "1"
 * holds piece "2" and each other slot named with "5" holds piece "1".
 */
using DG.Tweening;
using UnityEngine;

public class g17_move : baseGuizi
{
    /// <summary>
    /// Names the slot holding the selected piece, and stays empty until the first selection.
    /// </summary>
    string nowSele = "";

    bool control;
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            NewEventInterface.AddOnEvent(transform.GetChild(i), click);
        }
    }
    private void OnEnable()
    {

        base.OnEnable();
    }
    void click(Transform go)
    {
        if (control)
        {
            return;
        }
        if (go.childCount != 0)
        {
            if (!nowSele.Equals(""))
            {
                // Hides the highlight (the piece's child 0) on the previous selection before
                // showing the new one.
                transform.Find(nowSele).GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            go.GetChild(0).GetChild(0).gameObject.SetActive(true);
            nowSele = go.name;
        }
        else
        {
            if (!nowSele.Equals(""))
            {
                // For example, with "12" selected, "15" is reachable through the shared "1", and
                // "13" through either test. int.Parse runs only when the name test fails, so slot
                // names must then be integers.
                if (go.name.Contains(nowSele[0].ToString())||int.Parse(nowSele) == int.Parse(go.name) + 1 || int.Parse(nowSele) == int.Parse(go.name) - 1)
                {
                    control = true;
                    Sequence seq = DOTween.Sequence();
                    Transform nowBtn = transform.Find(nowSele).GetChild(0);
                    nowBtn.SetParent(go);
                    nowSele = go.name;
                    seq.Append(nowBtn.DOLocalMove(Vector3.zero, 0.5f));
                    seq.AppendCallback(()=> {
                        control = false;
                        check();
                    });
                }
            }
        }
    }

    void check()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform go = transform.GetChild(i);
            // Because of the else-if, a slot named with both "1" and "5", such as "15", must hold
            // piece "2".
            if (go.name.Contains("1"))
            {
                if (go.childCount == 0)
                {
                    return;
                }
                else
                {
                    if (!go.GetChild(0).name.Equals("2"))
                    {
                        return;
                    }
                }
            }
            else if (go.name.Contains("5"))
            {
                if (go.childCount == 0)
                {
                    return;
                }
                else
                {
                    if (!go.GetChild(0).name.Equals("1"))
                    {
                        return;
                    }
                }
            }
        }

        OtherCheck();
    }
}
