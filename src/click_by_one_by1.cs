/*
 * Same sequence check as click_by_one_by, plus a mark: each correct non-final click shows the
 * first child of the clicked object, and a wrong click clears the marks on every btns entry and
 * restarts. With Answerstr "2,5,1", clicks on 2 and 5 mark both, then a click on 3 clears them.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class click_by_one_by1 : baseGuizi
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

    public GameObject[] btns;

    /// <summary>
    /// Hides the first child of every btns entry and rewinds to the first answer. It also runs
    /// after the final match, since check returns false there.
    /// </summary>
    void init()
    {
        index = 0;
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].transform.GetChild(0).gameObject.SetActive(false);
        }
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

            go.transform.GetChild(0).gameObject.SetActive(true);
            return;
        }
        init();


    }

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
