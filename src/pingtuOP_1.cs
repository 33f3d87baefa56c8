/*
 * Runs a swap puzzle on cells named "1" to "16": each cell shows one digit by activating the child
 * whose name equals the number in its numbN field. Start parses ansStr into ansArray, hooks Click
 * onto the cells and draws every cell. A first click outlines a cell. A second click on an
 * adjacent cell swaps the two numbers through GetNumb and SetNumb, redraws both cells and runs
 * check. When every cell holds its expected number, check calls onOpen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using System;

/// <summary>
/// 交换相邻格子，对好位置后执行完成
/// </summary>
public class pingtuOP_1 : baseGuizi
{
    Transform click_btn;

    bool isOver;
    /// <summary>
    /// Sixteen expected numbers, one per cell in cell order, filled once by Start; a 0 entry
    /// accepts any number in that cell.
    /// </summary>
    public ArrayList ansArray = new ArrayList();
    /// <summary>
    /// Fixed length of ansArray; entries past this count in ansStr are ignored, and missing ones
    /// become 0.
    /// </summary>
    int maxBtn = 16;
    /// <summary>
    /// 格子
    /// </summary>
    Transform btn1; Transform btn2; Transform btn3; Transform btn4;
    Transform btn5; Transform btn6; Transform btn7; Transform btn8;
    Transform btn9; Transform btn10; Transform btn11; Transform btn12;
    Transform btn13; Transform btn14; Transform btn15; Transform btn16;
    /// <summary>
    /// 已选择的框
    /// </summary>
    public GameObject seleOBJ = null;
    /// <summary>
    /// Each comma-separated entry goes through int.Parse, so it must be an integer; an empty entry,
    /// as from a trailing comma, throws FormatException.
    /// </summary>
    public string ansStr;//答案字符串，比如1,2,3,4就是正确答案
    /// <summary>
    /// 每个格子上面的数字
    /// </summary>
    int numb1 = 9, numb2 = 8, numb3 = 5, numb4 = 4,
        numb5 = 1, numb6 = 7, numb7 = 6, numb8 = 3,
        numb9 = 2, numb10 = 10, numb11 = 11, numb12 = 12,
        numb13 = 13, numb14 = 14, numb15 =15, numb16 = 16;
    /// <summary>
    /// check is not called here, so a starting layout that already matches the answer only opens
    /// after a swap.
    /// </summary>
    private void Start()
    {
        string[] s=ansStr.Split(',');//以“，”进行拆分,将字符串转换为字符串数组
        // Example: ansStr "3,1,2" gives 3, 1, 2 followed by thirteen 0s, so only cells 1 to 3 are
        // tested.
        for(int i = 0; i<maxBtn ; i++)//对转换后的字符串数组中的值给列表传值
        {
            if(i < s.Length)
            {
                ansArray.Add(int.Parse(s[i]));
            }
            else
            {
                ansArray.Add(0);
            }
        }
        // Cells are found by child name; a cell that is not found gets no click handler.
        btn1 = transform.Find("1"); btn2 = transform.Find("2"); btn3 = transform.Find("3"); btn4 = transform.Find("4");
        btn5 = transform.Find("5"); btn6 = transform.Find("6"); btn7 = transform.Find("7"); btn8 = transform.Find("8");
        btn9 = transform.Find("9"); btn10 = transform.Find("10"); btn11 = transform.Find("11"); btn12 = transform.Find("12");
        btn13 = transform.Find("13"); btn14 = transform.Find("14"); btn15 = transform.Find("15"); btn16 = transform.Find("16");
        if (btn1) NewEventInterface.AddOnEvent(btn1, Click);
        if (btn2) NewEventInterface.AddOnEvent(btn2, Click);
        if (btn3) NewEventInterface.AddOnEvent(btn3, Click);
        if (btn4) NewEventInterface.AddOnEvent(btn4, Click);
        if (btn5) NewEventInterface.AddOnEvent(btn5, Click);
        if (btn6) NewEventInterface.AddOnEvent(btn6, Click);
        if (btn7) NewEventInterface.AddOnEvent(btn7, Click);
        if (btn8) NewEventInterface.AddOnEvent(btn8, Click);
        if (btn9) NewEventInterface.AddOnEvent(btn9, Click);
        if (btn10) NewEventInterface.AddOnEvent(btn10, Click);
        if (btn11) NewEventInterface.AddOnEvent(btn11, Click);
        if (btn12) NewEventInterface.AddOnEvent(btn12, Click);
        if (btn13) NewEventInterface.AddOnEvent(btn13, Click);
        if (btn14) NewEventInterface.AddOnEvent(btn14, Click);
        if (btn15) NewEventInterface.AddOnEvent(btn15, Click);
        if (btn16) NewEventInterface.AddOnEvent(btn16, Click);
        // Every direct child is drawn, not only the sixteen found above; init hides that child's
        // own children, and initBtnNumb then shows one of them only for children named 1 to 16.
        for (int i = 0; i < transform.childCount; i++)
        {
            initBtnNumb(transform.GetChild(i).gameObject);
        }
    }

    void OpenBox()
    {
        this.transform.parent.parent.SendMessage("open");
    }
    /// <summary>
    /// The clicked object's name is parsed as a number, which holds because only the cells named 1
    /// to 16 are registered.
    /// </summary>
    public void Click(Transform tr)
    {
        GameObject go = tr.gameObject;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (seleOBJ == go)
        {
            seleOBJ = null;
            hideOutLine(go);
            return;
        }
        if (seleOBJ == null)
        {
            seleOBJ = go;
            showOutLin(go);
            return;
        }

        int newSele = int.Parse(go.name);
        int oldSele = int.Parse(seleOBJ.name);
        // Adjacency on a three-wide layout: names 1–3, 4–6 and 7 upward form three groups. Inside
        // a group the names must differ by 1; across groups they must differ by 3. Example: 2 and
        // 5 swap, but 3 and 4 do not, since they sit in different groups and differ by 1.
        if ((newSele <= 3 && oldSele <= 3) || (newSele > 3 && newSele <= 6 && oldSele > 3 && oldSele <= 6) || (newSele > 6 && oldSele > 6))
        {
            // Not adjacent: the selection moves to the new cell and nothing is swapped.
            if (newSele + 1 != oldSele && newSele - 1 != oldSele)
            {
                print("1111----" + newSele + "--" + oldSele);
                showOutLin(go);
                hideOutLine(seleOBJ);
                seleOBJ = go;
                return;
            }
        }
        else
        {
            // Across groups only a distance of exactly 3 counts; 1 and 7 differ by 6 and just move
            // the selection.
            if (newSele + 2 + 1 != oldSele && newSele - 2 - 1 != oldSele)
            {
                print("222----" + newSele + "--" + oldSele);
                showOutLin(go);
                hideOutLine(seleOBJ);
                seleOBJ = go;
                return;
            }
        }

        // Both numbers are read before either is written, so the two writes below exchange them
        // without a further temporary.
        int seleNumb = GetNumb(int.Parse(seleOBJ.name));
        int newSeleNumb = GetNumb(int.Parse(go.name));
        SetNumb(seleOBJ, newSeleNumb);
        SetNumb(go, seleNumb);
        // Redrawing runs init, which also turns off the outline on both cells, so the old
        // selection needs no separate hideOutLine.
        initBtnNumb(go);
        initBtnNumb(seleOBJ);
        seleOBJ = null;
        check();
    }
    /// <summary>
    /// Writes a cell's number field chosen by its object name; a name outside 1 to 16 changes
    /// nothing.
    /// </summary>
    void SetNumb(GameObject go, int nmb)
    {
        switch (go.name)
        {
            case "1":
                numb1 = nmb;
                break;
            case "2":
                numb2 = nmb;
                break;
            case "3":
                numb3 = nmb;
                break;
            case "4":
                numb4 = nmb;
                break;
            case "5":
                numb5 = nmb;
                break;
            case "6":
                numb6 = nmb;
                break;
            case "7":
                numb7 = nmb;
                break;
            case "8":
                numb8 = nmb;
                break;
            case "9":
                numb9 = nmb;
                break;
            case "10":
                numb10 = nmb;
                break;
            case "11":
                numb11 = nmb;
                break;
            case "12":
                numb12 = nmb;
                break;
            case "13":
                numb13 = nmb;
                break;
            case "14":
                numb14 = nmb;
                break;
            case "15":
                numb15 = nmb;
                break;
            case "16":
                numb16 = nmb;
                break;
        }
    }
    /// <summary>
    /// Reads a cell's number field by cell index; an index outside 1 to 16 yields 0.
    /// </summary>
    int GetNumb(int numb)
    {
        switch (numb)
        {
            case 1:
                return numb1;
            case 2:
                return numb2;
            case 3:
                return numb3;
            case 4:
                return numb4;
            case 5:
                return numb5;
            case 6:
                return numb6;
            case 7:
                return numb7;
            case 8:
                return numb8;
            case 9:
                return numb9;
            case 10:
                return numb10;
            case 11:
                return numb11;
            case 12:
                return numb12;
            case 13:
                return numb13;
            case 14:
                return numb14;
            case 15:
                return numb15;
            case 16:
                return numb16;
        }
        return 0;
    }
    /// <summary>
    /// Compares cell N with ansArray[N-1] for all sixteen cells; a 0 entry compares the cell with
    /// itself and always passes. onOpen runs only when all pass, and runs again after any later
    /// swap that keeps them all passing.
    /// </summary>
    void check()
    {
        if (numb1 == (((int)ansArray[0] == 0) ? numb1 : (int)ansArray[0]))
        {
            if (numb2 == (((int)ansArray[1] == 0) ? numb2 : (int)ansArray[1]))
            {
                if (numb3 == (((int)ansArray[2] == 0) ? numb3 : (int)ansArray[2]))
                {
                    if (numb4 == (((int)ansArray[3] == 0) ? numb4 : (int)ansArray[3]))
                    {
                        if (numb5 == (((int)ansArray[4] == 0) ? numb5 : (int)ansArray[4]))
                        {
                            if (numb6 == (((int)ansArray[5] == 0) ? numb6 : (int)ansArray[5]))
                            {
                                if (numb7 == (((int)ansArray[6] == 0) ? numb7 : (int)ansArray[6]))
                                {
                                    if (numb8 == (((int)ansArray[7] == 0) ? numb8 : (int)ansArray[7]))
                                    {
                                        if (numb9 == (((int)ansArray[8] == 0) ? numb9 : (int)ansArray[8]))
                                        {
                                            if (numb10 == (((int)ansArray[9] == 0) ? numb10 : (int)ansArray[9]))
                                            {
                                                if (numb11 == (((int)ansArray[10] == 0) ? numb11 : (int)ansArray[10]))
                                                {
                                                    if (numb12 == (((int)ansArray[11] == 0) ? numb12 : (int)ansArray[11]))
                                                    {
                                                        if (numb13 == (((int)ansArray[12] == 0) ? numb13 : (int)ansArray[12]))
                                                        {
                                                            if (numb14 == (((int)ansArray[13] == 0) ? numb14 : (int)ansArray[13]))
                                                            {
                                                                if (numb15 == (((int)ansArray[14] == 0) ? numb15 : (int)ansArray[14]))
                                                                {
                                                                    if (numb16 == (((int)ansArray[15] == 0) ? numb16 : (int)ansArray[15]))
                                                                    {
                                                                        onOpen();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the selection look from each child of a cell by disabling its _2dxFX_Outline and
    /// clearing its Image material, so each child needs both components.
    /// </summary>
    void hideOutLine(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;
        }
    }
    /// <summary>
    /// Only enables the outline; the material stays as it is until hideOutLine or init clears it.
    /// </summary>
    void showOutLin(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = true;
        }
    }
    /// <summary>
    /// After init hides everything, shows the child named after the cell's current number, e.g.
    /// cell "1" holding 9 shows its child "9". A cell therefore needs a child for every number that
    /// can be swapped into it.
    /// </summary>
    void initBtnNumb(GameObject go)
    {
        init(go);
        switch (go.name)
        {
            case "1":
                go.transform.Find("" + numb1).gameObject.SetActive(true);
                break;
            case "2":
                go.transform.Find("" + numb2).gameObject.SetActive(true);
                break;
            case "3":
                go.transform.Find("" + numb3).gameObject.SetActive(true);
                break;
            case "4":
                go.transform.Find("" + numb4).gameObject.SetActive(true);
                break;
            case "5":
                go.transform.Find("" + numb5).gameObject.SetActive(true);
                break;
            case "6":
                go.transform.Find("" + numb6).gameObject.SetActive(true);
                break;
            case "7":
                go.transform.Find("" + numb7).gameObject.SetActive(true);
                break;
            case "8":
                go.transform.Find("" + numb8).gameObject.SetActive(true);
                break;
            case "9":
                go.transform.Find("" + numb9).gameObject.SetActive(true);
                break;
            case "10":
                go.transform.Find("" + numb10).gameObject.SetActive(true);
                break;
            case "11":
                go.transform.Find("" + numb11).gameObject.SetActive(true);
                break;
            case "12":
                go.transform.Find("" + numb12).gameObject.SetActive(true);
                break;
            case "13":
                go.transform.Find("" + numb13).gameObject.SetActive(true);
                break;
            case "14":
                go.transform.Find("" + numb14).gameObject.SetActive(true);
                break;
            case "15":
                go.transform.Find("" + numb15).gameObject.SetActive(true);
                break;
            case "16":
                go.transform.Find("" + numb16).gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Resets one cell: every child hidden, its outline off and its material cleared, so only the
    /// child activated afterwards stays visible.
    /// </summary>
    void init(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;
        }
    }


    void Update()
    {

    }

}
