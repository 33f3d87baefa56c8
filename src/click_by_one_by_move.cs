/*
 * The same sequence check as click_by_one_by for buttons named "0" to "9", with a hop on each
 * click: the button moves to local Y 98 over 0.2 s and then back to -21. A wrong digit restarts
 * from the first answer. The last digit runs onOpen if GetCanOp allows and locks further clicks.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class click_by_one_by_move : baseGuizi
{
    public string Answerstr;
    private string nextNumb;
    private int index = 0;
    private string[] st;

    private bool isOver;

    // Use this for initialization
    void Start()
    {
        if (Answerstr != "")
        {
            st = Answerstr.Split(new char[] { ',' });
            index = 0;
        }

    }

    void init()
    {
        index = 0;
    }

    /// <summary>
    /// Skips the reset once the sequence has been completed.
    /// </summary>
    void OnEnable()
    {
        if (isOver)
        {
            return;
        }
        init();
    }

    public void Click1(GameObject go)
    {

        if (isOver)
        {
            return;
        }
        // The return move starts in OnKill, so it follows the rise once that tween ends or is
        // killed.
        go.transform.DOLocalMoveY(98, 0.2f).OnKill(() =>
        {
            go.transform.DOLocalMoveY(-21, 0.2f);
        });
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Only names "0" to "9" are checked; any other name gets the hop and sound but leaves
        // progress unchanged.
        if (go.name == "1")
        {
            if (check(go.name))
            {
                return;
            }
             
            init();

        }
        else if (go.name == "2")
        {
            if (check(go.name))
            {
                return;
            }
            init();

        }
        else if (go.name == "3")
        {
            if (check(go.name))
            {
                return;
            }
            init();

        }
        else if (go.name == "4")
        {
            if (check(go.name))
            {
                return;
            }
            init();

        }
        else if (go.name == "5")
        {
            if (check(go.name))
            {
                return;
            }
            init();

        }
        else if (go.name == "6")
        {
            if (check(go.name))
            {
                return;
            }
            init();

        }
        else if (go.name == "7")
        {
            if (check(go.name))
            {
                return;
            }
             
            init();

        }
        else if (go.name == "8")
        {
            if (check(go.name))
            {
                return;
            }
            init();

        }
        else if (go.name == "9")
        {
            if (check(go.name))
            {
                return;
            }
            init();

        }
        else if (go.name == "0")
        {
            if (check(go.name))
            {
                return;
            }
            init();

        }

    }

    /// <summary>
    /// Example with Answerstr "4,0,7": clicks on 4 and 0 advance index to 2. A click on 7 then
    /// matches the last entry and returns false, so Click1 resets index after onOpen.
    /// </summary>
    bool check(string numb)
    {
        if (int.Parse(st[index]) == int.Parse(numb))
        {
            if (index == st.Length - 1)
            {
                print(11);
                if (GetCanOp())
                {
                    onOpen();
                    isOver = true;
                }

                return false;
            }
            index++;
            return true;

        }
        return false;
    }
}
