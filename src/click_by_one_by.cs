/*
 * Checks a click sequence against the comma-separated Answerstr. A click whose object name parses
 * to the expected number advances, and any other click restarts from the first number. Matching
 * the last number runs onOpen if GetCanOp allows and then ignores further clicks. Until then,
 * re-enabling resets progress.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class click_by_one_by : baseGuizi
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

    void OnEnable()
    {
        base.OnEnable();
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
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (check(go.name))
        {
            return;
        }
        init();


    }

    /// <summary>
    /// Returns true only for a correct non-final click. The final match returns false, so Click1
    /// also resets index, which matters when GetCanOp refused.
    /// </summary>
    bool check(string numb)
    {
        if (int.Parse(st[index]) == int.Parse(numb))
        {
            if (index == st.Length - 1)
            {
                print(11);
                Debug.Log(GetCanOp());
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
