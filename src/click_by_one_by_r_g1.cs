/*
 * A combination lock where Answerstr holds the code as comma-separated digits and each press
 * enters the digit in the button's name. Dials "1" to "3" also turn 30 degrees per press and wrap
 * after twelve steps; buttons "4" to "9" and "0" only enter their digit. A wrong digit sends index
 * and every dial back to zero. The last correct digit calls onOpen when GetCanOp allows it and
 * sets isOver, and rstartBtn clears the entry by hand.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Zenject;

public class click_by_one_by_r_g1 : baseGuizi
{
    public string Answerstr;
    Transform btn1;//三个按钮
    Transform btn2;
    Transform btn3;
    Transform rstartBtn;//清零
    string nextNumb;
    int index = 0;//整个数字的索引
    public int star1;//三个按钮当前的数字索引
    public int star2;
    public int star3;
    string[] st;
    bool isOver;
    void Start()
    {
        if (Answerstr != "")
        {
            // For Answerstr "3,1", st becomes ["3", "1"].
            st = Answerstr.Split(',');
            index = 0;
        }

        btn1 = transform.Find("btn/1");
        btn2 = transform.Find("btn/2");
        btn3 = transform.Find("btn/3");
        rstartBtn = transform.Find("rstartBtn");
        NewEventInterface.AddOnEvent(rstartBtn, Click);
    }
    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        init();
        // OnKill fires after the 0.2 second tilt ends, so the reset button rocks to 30 degrees and
        // back.
        tr.DOLocalRotate(new Vector3(0, 0, 30), 0.2f).OnKill(() =>
        {
            tr.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        });
    }
    void init()
    {
        index = 0;
        star1 = 0;
        star2 = 0;
        star3 = 0;
        btn1.transform.DOLocalRotate(new Vector3(0, 0, 30 * star1), 0.2f);
        btn2.transform.DOLocalRotate(new Vector3(0, 0, 30 * star2), 0.2f);
        btn3.transform.DOLocalRotate(new Vector3(0, 0, 30 * star3), 0.2f);
    }
    private void OnEnable()
    {
        // A solved lock keeps its dial angles when the object is enabled again; before Start has
        // found the dials there is nothing to reset.
        if (isOver || btn1 == null) return;
        init();
    }
    public void Click1(GameObject go)
    {
        if (isOver) return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name == "1")
        {
            star1++;
            // The twelfth press reaches 360 and wraps to 0, keeping star1 within 0 to 11.
            if (star1 * 30 >= 360 || star1 * 30 <= -360)
            {
                star1 = 0;
            }
            go.transform.DOLocalRotate(new Vector3(0, 0, 30 * star1), 0.2f);
            // The dial turns before its digit is checked; a wrong digit then makes init tween
            // every dial back to 0.
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "2")
        {
            star2++;
            if (star2 * 30 >= 360 || star2 * 30 <= -360)
            {
                star2 = 0;
            }
            go.transform.DOLocalRotate(new Vector3(0, 0, 30 * star2), 0.2f);
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "3")
        {
            star3++;
            if (star3 * 30 >= 360 || star3 * 30 <= -360)
            {
                star3 = 0;
            }
            go.transform.DOLocalRotate(new Vector3(0, 0, 30 * star3), 0.2f);
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "4")
        {
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "5")
        {
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "6")
        {
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "7")
        {
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "8")
        {
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "9")
        {
            if (!check(go.name))
            {
                init();
            }
        }
        else if (go.name == "0")
        {
            if (!check(go.name))
            {
                init();
            }
        }
    }
    /// <summary>
    /// Compares the pressed digit with st[index] as integers, so "03" and "3" match. With "3,1",
    /// pressing "3" moves index to 1 and returns true, and then "1" is the last digit and opens the
    /// lock. Pressing "2" first returns false.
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

                // Returning false after the final digit makes the caller run init too, so index
                // and dials go back to zero after a solve.
                return false;
            }
            else
            {
                index++;
                return true;
            }
        }

        return false;
    }
}
