/*
 * A 4x4 number-swap puzzle: numb holds the number shown on each slot button named "1" to "16", and
 * it is shuffled at start. Each button displays the child named after its current number. Clicking
 * a button selects it and shows its outline, clicking it again deselects it, and clicking a second
 * button swaps the two numbers. After every swap, check lays numb out in rows of four and runs
 * onOpen when every row and column adds up to ansNumb and GetCanOp allows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

public class changePosOP_shudu : baseGuizi
{
    private Transform click_btn;
    private Transform SeleTransform;
    private Transform btnRoot;
    private bool isOver;
    private Transform btn1;
    private Transform btn2;
    private Transform btn3;
    private Transform btn4;
    private Transform btn5;
    private Transform btn6;
    private Transform btn7;
    private Transform btn8;
    private Transform btn9;
    private Transform btn10;
    private Transform btn11;
    private Transform btn12;
    private Transform btn13;
    private Transform btn14;
    private Transform btn15;
    private Transform btn16;
    public GameObject seleOBJ;
    /// <summary>
    /// Indexed by slot: the slot named "n" reads numb[n - 1].
    /// </summary>
    public List<int> numb = new List<int>();
    private ArrayList numbAns = new ArrayList();
    public int ansNumb;

    /// <summary>
    /// Shuffles in place by swapping each position with a random index, and returns the same list.
    /// Next's upper bound is exclusive, so indices run from 0 to Count - 2 (0 when Count is 1).
    /// </summary>
    List<int> ListRandom(List<int> myList)
    {
        System.Random ran = new System.Random();


        List<int> newList = new List<int>();
        int index = 0;
        int temp = 0;
        for (int i = 0; i < myList.Count; i++)
        {
              index = ran.Next(0, myList.Count - 1);
              if (index != i)
              {
                  temp = myList[i];
                  myList[i] = myList[index];
                  myList[index] = temp;
              }
        }

        return myList;
    }

    // Use this for initialization
    void Start()
    {
        // numbAns keeps the unshuffled order before numb is shuffled in place.
        for (int i = 0; i < numb.Count; i++)
        {
            numbAns.Add(numb[i]);
        }
        numb = ListRandom(numb);
        btnRoot = this.transform.Find("btn");
        SeleTransform = this.transform.Find("seleRoot");
        btn1 = btnRoot.Find("1");
        btn2 = btnRoot.Find("2");
        btn3 = btnRoot.Find("3");
        btn4 = btnRoot.Find("4");
        btn5 = btnRoot.Find("5");
        btn6 = btnRoot.Find("6");
        btn7 = btnRoot.Find("7");
        btn8 = btnRoot.Find("8");
        btn9 = btnRoot.Find("9");
        btn10 = btnRoot.Find("10");
        btn11 = btnRoot.Find("11");
        btn12 = btnRoot.Find("12");
        btn13 = btnRoot.Find("13");
        btn14 = btnRoot.Find("14");
        btn15 = btnRoot.Find("15");
        btn16 = btnRoot.Find("16");


        // Missing slot buttons are skipped, so only the slots present in the layout get a click
        // handler.
        if (btn1)
        {
            NewEventInterface.AddOnEvent(btn1, Click);
        }
        if (btn2)
        {
            NewEventInterface.AddOnEvent(btn2, Click);
        }
        if (btn3)
        {
            NewEventInterface.AddOnEvent(btn3, Click);
        }
        if (btn4)
        {
            NewEventInterface.AddOnEvent(btn4, Click);
        }
        if (btn5)
        {
            NewEventInterface.AddOnEvent(btn5, Click);
        }
        if (btn6)
        {
            NewEventInterface.AddOnEvent(btn6, Click);
        }
        if (btn7)
        {
            NewEventInterface.AddOnEvent(btn7, Click);
        }
        if (btn8)
        {
            NewEventInterface.AddOnEvent(btn8, Click);
        }
        if (btn9)
        {
            NewEventInterface.AddOnEvent(btn9, Click);
        }
        if (btn10)
        {
            NewEventInterface.AddOnEvent(btn10, Click);
        }
        if (btn11)
        {
            NewEventInterface.AddOnEvent(btn11, Click);
        }
        if (btn12)
        {
            NewEventInterface.AddOnEvent(btn12, Click);
        }
        if (btn13)
        {
            NewEventInterface.AddOnEvent(btn13, Click);
        }
        if (btn14)
        {
            NewEventInterface.AddOnEvent(btn14, Click);
        }
        if (btn15)
        {
            NewEventInterface.AddOnEvent(btn15, Click);
        }
        if (btn16)
        {
            NewEventInterface.AddOnEvent(btn16, Click);
        }
        // Relies on btnRoot's first numb.Count children being the slot buttons; initBtnNumb looks
        // the number up by the child's name, not its position.
        for (int i = 0; i < numb.Count; i++)
        {
            initBtnNumb(btnRoot.GetChild(i).gameObject);
        }
    }


    private void OpenBox()
    {

        this.transform.parent.parent.SendMessage("open");

    }


    public void Click(Transform tr)
    {
        GameObject go = tr.gameObject;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Three cases: the same button deselects, no selection selects, otherwise swap. Example:
        // slot "3" holds 7 and is selected, and slot "5" holding 2 is clicked; afterwards numb[2]
        // is 2 and numb[4] is 7.
        if (seleOBJ == go)
        {
            seleOBJ = null;
            hideOutLine(go);

        }
        else if (seleOBJ == null)
        {
            seleOBJ = go;
            showOutLin(go);

        }
        else
        {
            int seleNumb = GetNumb(int.Parse(seleOBJ.name));
            int newSeleNumb = GetNumb(int.Parse(go.name));
            SetNumb(seleOBJ, newSeleNumb);
            SetNumb(go, seleNumb);
            // Redrawing also hides every outline, so the selection outline clears with the swap.
            initBtnNumb(go);
            initBtnNumb(seleOBJ);
            seleOBJ = null;
            check();
        }
    }

    private void SetNumb(GameObject go, int nmb)
    {
        numb[int.Parse(go.name) - 1] = nmb;
    }

    private int GetNumb(int n)
    {
        return numb[n - 1];
    }

    private void check()
    {

        int curindex = 0;
        int[,] g_Map = new int[4, 4];
        // The row index grows each time i reaches the next multiple of four, so i = 5 lands at
        // g_Map[1, 1]. Assumes at most 16 numbers.
        for (int i = 0; i < numb.Count; i++)
        {
            if (i >= ((curindex + 1) * 4))
                curindex++;
            print(curindex + "-" + i);
            g_Map[curindex, (i % 4)] = numb[i];
        }
        for (int i = 0; i < g_Map.GetLength(0); i++)
        {
            int rowSum = 0;
            int colSum = 0;
            for (int j = 0; j < g_Map.GetLength(1); j++)
            {
                rowSum += g_Map[i,j];
                // The same loop sums row i and column i, so one pass covers all four rows and
                // columns; diagonals are not checked.
                colSum += g_Map[j,i];
            }

            // Any row or column that misses ansNumb ends the check without opening.
            if (rowSum != ansNumb || colSum != ansNumb)
            {
                return;
            }
        }

        if (GetCanOp())
        {
            onOpen();
        }


    }

    private void hideOutLine(GameObject go)
    {
        SeleTransform.Find(go.name).gameObject.SetActive(false);
    }

    private void showOutLin(GameObject go)
    {
        SeleTransform.Find(go.name).gameObject.SetActive(true);
    }

    private void initBtnNumb(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        init(go);



        // The number's child must be named with its digits; for example, number 12 shows the child
        // "12".
        go.transform.Find(numb[int.Parse(go.name) - 1] + "").gameObject.SetActive(true);


    }

    void init(GameObject go)
    {
        // Hides every number child of this button and every outline under seleRoot, not only this
        // button's outline.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < SeleTransform.childCount; i++)
        {
            SeleTransform.GetChild(i).gameObject.SetActive(false);
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
