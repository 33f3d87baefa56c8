/*
 * Drives a grid puzzle that finishes through baseGuizi's onOpen, and holds two separate ways of
 * solving it. In the placement mode, Start wires small slots to Click, large slots to Click_da and
 * the gzi tray pieces to their own handlers. A slot counts as filled when its first child is
 * active, and clicks move that marker between slots or drop a pending tray piece into an empty
 * slot, after which checkOver tests six fixed slot patterns. In the swap mode, Click1 exchanges
 * the numbers held by two tiles named "1" to "16", redraws both and lets check compare all sixteen
 * against ansArray. Both modes call onOpen only while GetCanOp() is true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class pingtuOP_g1_kaimen : baseGuizi
{
    /// <summary>
    /// One answer per tile, tiles 1 to 16 in order, read from ansStr in Start. A value of 0 means
    /// that tile is not checked.
    /// </summary>
    public ArrayList ansArray = new ArrayList();
    /// <summary>
    /// Number of answers ReadAnswers is asked for, matching the sixteen numb fields and the sixteen
    /// comparisons in check.
    /// </summary>
    int maxBtn = 16;
    Transform click_btn;
    bool isOver = false;
    /// <summary>
    /// Small slots under "put/1" to "put/21". A slot is occupied when its first child is active,
    /// and checkOver reads btn6, btn8, btn10, btn11, btn12 and btn13.
    /// </summary>
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform btn6;
    Transform btn7;
    Transform btn8;
    Transform btn9;
    Transform btn10;
    Transform btn11;
    Transform btn12;
    Transform btn13;
    Transform btn14;
    Transform btn15;
    Transform btn16;
    Transform btn17;
    Transform btn18;
    Transform btn19;
    Transform btn20;
    Transform btn21;

    /// <summary>
    /// Large slots under "put_da/1" to "put_da/13", handled by Click_da with the same first-child
    /// occupancy rule. checkOver reads daBtn1, daBtn3, daBtn4 and daBtn7.
    /// </summary>
    Transform daBtn1;
    Transform daBtn2;
    Transform daBtn3;
    Transform daBtn4;
    Transform daBtn5;
    Transform daBtn6;
    Transform daBtn7;
    Transform daBtn8;
    Transform daBtn9;
    Transform daBtn10;
    Transform daBtn11;
    Transform daBtn12;
    Transform daBtn13;

    /// <summary>
    /// Small tray pieces under "gzi/1_1" to "gzi/1_6". Choosing one sets seleNewXiao, and the next
    /// click on an empty small slot hides the piece and fills that slot.
    /// </summary>
    Transform newgzi_xiao1;
    Transform newgzi_xiao2;
    Transform newgzi_xiao3;
    Transform newgzi_xiao4;
    Transform newgzi_xiao5;
    Transform newgzi_xiao6;

    /// <summary>
    /// Large tray pieces under "gzi/2_1" to "gzi/2_4", the counterpart of the small ones for the
    /// large slots through seleNewDA.
    /// </summary>
    Transform newguanzi_da1;
    Transform newguanzi_da2;
    Transform newguanzi_da3;
    Transform newguanzi_da4;
    /// <summary>
    /// Parent of the completion markers "1" to "6". An active marker makes its target count as done
    /// in checkOver even after its slots are emptied.
    /// </summary>
    Transform okRoot;
    /// <summary>
    /// Large tray piece waiting to be placed, or null.
    /// </summary>
    public Transform seleNewDA;
    /// <summary>
    /// Small tray piece waiting to be placed, or null.
    /// </summary>
    public Transform seleNewXiao;
    /// <summary>
    /// Small slot whose piece is picked up for a move; the outline is on its first child, not on
    /// the slot.
    /// </summary>
    public Transform seleXiao;
    /// <summary>
    /// Large slot whose piece is picked up for a move, with the outline on its first child.
    /// </summary>
    public Transform seleDA;
    /// <summary>
    /// Tile chosen first in the swap mode; the next click on another tile swaps numbers with it.
    /// </summary>
    public GameObject seleOBJ;
    /// <summary>
    /// Number currently held by each swap tile, numb1 for tile "1" through numb16 for tile "16".
    /// Click1 only ever exchanges two values, so while both tiles are named "1" to "16" the set
    /// stays a permutation of 1 to 16.
    /// </summary>
    private int numb1;
    private int numb2;
    private int numb3;
    private int numb4;
    private int numb5;
    private int numb6;
    private int numb7;
    private int numb8;
    private int numb9;
    private int numb10;
    private int numb11;
    private int numb12;
    private int numb13;
    private int numb14;
    private int numb15;
    private int numb16;

    /// <summary>
    /// Answer text handed to pingtuOP.ReadAnswers. Left empty, ansArray stays empty, and check
    /// reads indices 0 to 15, so the swap mode needs this set.
    /// </summary>
    public string ansStr;
    // Start is called before the first frame update
    void Start()
    {
        // The swap-tile variant's answer, as pingtuOP reads it: missing entries become 0 (any tile
        // is accepted). The piece variant names none.
        if (!string.IsNullOrEmpty(ansStr))
            pingtuOP.ReadAnswers(ansArray, ansStr, maxBtn);
        // Tile N holds number N before any swap.
        numb1 = 1;
        numb2 = 2;
        numb3 = 3;
        numb4 = 4;
        numb5 = 5;
        numb6 = 6;
        numb7 = 7;
        numb8 = 8;
        numb9 = 9;
        numb10 = 10;
        numb11 = 11;
        numb12 = 12;
        numb13 = 13;
        numb14 = 14;
        numb15 = 15;
        numb16 = 16;
        // Transform.Find returns null for any path missing from the hierarchy.
        btn1 = transform.Find("put/1");
        btn2 = transform.Find("put/2");
        btn3 = transform.Find("put/3");
        btn4 = transform.Find("put/4");
        btn5 = transform.Find("put/5");
        btn6 = transform.Find("put/6");
        btn7 = transform.Find("put/7");
        btn8 = transform.Find("put/8");
        btn9 = transform.Find("put/9");
        btn10 = transform.Find("put/10");
        btn11 = transform.Find("put/11");
        btn12 = transform.Find("put/12");
        btn13 = transform.Find("put/13");
        btn14 = transform.Find("put/14");
        btn15 = transform.Find("put/15");
        btn16 = transform.Find("put/16");
        btn17 = transform.Find("put/17");
        btn18 = transform.Find("put/18");
        btn19 = transform.Find("put/19");
        btn20 = transform.Find("put/20");
        btn21 = transform.Find("put/21");


        daBtn1 = transform.Find("put_da/1");
        daBtn2 = transform.Find("put_da/2");
        daBtn3 = transform.Find("put_da/3");
        daBtn4 = transform.Find("put_da/4");
        daBtn5 = transform.Find("put_da/5");
        daBtn6 = transform.Find("put_da/6");
        daBtn7 = transform.Find("put_da/7");
        daBtn8 = transform.Find("put_da/8");
        daBtn9 = transform.Find("put_da/9");
        daBtn10 = transform.Find("put_da/10");
        daBtn11 = transform.Find("put_da/11");
        daBtn12 = transform.Find("put_da/12");
        daBtn13 = transform.Find("put_da/13");

        newgzi_xiao1 = transform.Find("gzi/1_1");
        newgzi_xiao2 = transform.Find("gzi/1_2");
        newgzi_xiao3 = transform.Find("gzi/1_3");
        newgzi_xiao4 = transform.Find("gzi/1_4");
        newgzi_xiao5 = transform.Find("gzi/1_5");
        newgzi_xiao6 = transform.Find("gzi/1_6");

        newguanzi_da1 = transform.Find("gzi/2_1");
        newguanzi_da2 = transform.Find("gzi/2_2");
        newguanzi_da3 = transform.Find("gzi/2_3");
        newguanzi_da4 = transform.Find("gzi/2_4");
        okRoot = transform.Find("ok");
        // Slots 1 to 16 are registered only when found; slots 17 to 21 and every later control are
        // registered directly.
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
        NewEventInterface.AddOnEvent(btn17, Click);
        NewEventInterface.AddOnEvent(btn18, Click);
        NewEventInterface.AddOnEvent(btn19, Click);
        NewEventInterface.AddOnEvent(btn20, Click);
        NewEventInterface.AddOnEvent(btn21, Click);
        // Large slots go to Click_da, and each kind of tray piece goes to its own selection
        // handler.
        NewEventInterface.AddOnEvent(daBtn1, Click_da);
        NewEventInterface.AddOnEvent(daBtn2, Click_da);
        NewEventInterface.AddOnEvent(daBtn3, Click_da);
        NewEventInterface.AddOnEvent(daBtn4, Click_da);
        NewEventInterface.AddOnEvent(daBtn5, Click_da);
        NewEventInterface.AddOnEvent(daBtn6, Click_da);
        NewEventInterface.AddOnEvent(daBtn7, Click_da);
        NewEventInterface.AddOnEvent(daBtn8, Click_da);
        NewEventInterface.AddOnEvent(daBtn9, Click_da);
        NewEventInterface.AddOnEvent(daBtn10, Click_da);
        NewEventInterface.AddOnEvent(daBtn11, Click_da);
        NewEventInterface.AddOnEvent(daBtn12, Click_da);
        NewEventInterface.AddOnEvent(daBtn13, Click_da);
        NewEventInterface.AddOnEvent(newgzi_xiao1, Clicknewgzi_xiao);
        NewEventInterface.AddOnEvent(newgzi_xiao2, Clicknewgzi_xiao);
        NewEventInterface.AddOnEvent(newgzi_xiao3, Clicknewgzi_xiao);
        NewEventInterface.AddOnEvent(newgzi_xiao4, Clicknewgzi_xiao);
        NewEventInterface.AddOnEvent(newgzi_xiao5, Clicknewgzi_xiao);
        NewEventInterface.AddOnEvent(newgzi_xiao6, Clicknewgzi_xiao);
        NewEventInterface.AddOnEvent(newguanzi_da1, Clicknewguanzi_da);
        NewEventInterface.AddOnEvent(newguanzi_da2, Clicknewguanzi_da);
        NewEventInterface.AddOnEvent(newguanzi_da3, Clicknewguanzi_da);
        NewEventInterface.AddOnEvent(newguanzi_da4, Clicknewguanzi_da);
    }

    void OpenBox()
    {
        // Unity's SendMessage calls a method named open on the grandparent object's components.
        transform.parent.parent.SendMessage("open");
    }



    /// <summary>
    /// Turns the outline off and sets the Image material to null, so the default UI material draws
    /// it again. It is used both on a tray piece itself and on a slot's first child.
    /// </summary>
    void hidechoseOutLine(Transform tr)
    {
        tr.GetComponent<_2dxFX_Outline>().enabled = false;
        tr.GetComponent<Image>().material = null;
    }

    /// <summary>
    /// Only enables the outline component; the material is reset only when hidechoseOutLine runs.
    /// </summary>
    void showchoseOutLin(Transform tr)
    {
        tr.GetComponent<_2dxFX_Outline>().enabled = true;
    }

    /// <summary>
    /// Large-slot counterpart of Click, working on seleDA and seleNewDA with the same cases; see
    /// Click for the steps.
    /// </summary>
    void Click_da(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Occupancy is read before anything changes, so every later branch acts on the state at
        // click time.
        bool canMove = tr.GetChild(0).gameObject.activeSelf; ;
        //是否可以替换
        if (canMove && seleNewDA != null)
        {
            // A filled slot cannot take a tray piece, so a pending large one is let go and the
            // click goes on to pick up or move.
            clearSeleNewDA();
        }
        // A second click on the picked slot cancels it and returns before checkOver.
        if (seleDA == tr)
        {
            hidechoseOutLine(seleDA.GetChild(0));
            seleDA = null;
            return;
        }
        if (seleDA == null)//当前没有选中的
        {
            if (seleNewDA != null)//有替换大
            {
                // Only an empty slot gets here with seleNewDA set. The tray piece is hidden and
                // the slot becomes filled.
                hidechoseOutLine(seleNewDA);
                seleNewDA.gameObject.SetActive(false);
                seleNewDA = null;
                tr.GetChild(0).gameObject.SetActive(true);
            }
            else if (canMove)
            {
                seleDA = tr;
                showchoseOutLin(tr.GetChild(0));
            }
        }
        else//已经选中有了
        {
            if (!canMove)//可以移动
            {
                // Move: the source slot empties and the target fills, and the pick-up ends.
                hidechoseOutLine(seleDA.GetChild(0));
                seleDA.GetChild(0).gameObject.SetActive(false);
                seleDA = null;
                tr.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                // The target is already filled, so nothing moves and the pick-up is cancelled.
                hidechoseOutLine(seleDA.GetChild(0));
                seleDA = null;
            }
        }
        checkOver();
    }
    /// <summary>
    /// Chooses a small tray piece. clearAll first drops any small selection, so a picked slot and a
    /// pending tray piece are never both set in the small mode.
    /// </summary>
    public void Clicknewgzi_xiao(Transform tr)
    {

        clearAll();
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (seleNewXiao != null)
        {
            hidechoseOutLine(seleNewXiao);
        }
        seleNewXiao = tr;
        showchoseOutLin(tr);
    }

    /// <summary>
    /// Chooses a large tray piece and moves the outline from any earlier one. Unlike the small
    /// version, it leaves seleDA as it is.
    /// </summary>
    void Clicknewguanzi_da(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (seleNewDA != null)
        {
            hidechoseOutLine(seleNewDA);
        }
        seleNewDA = tr;
        showchoseOutLin(tr);
    }


    /// <summary>
    /// Drops both small selections, the tray piece and the picked slot, and hides their outlines.
    /// </summary>
    void clearAll()
    {
        if (seleNewXiao != null)
        {
            clearSeleNewXiao();
        }
        if (seleXiao != null)
        {
            clearSeleXiao();
        }
    }

    void clearSeleNewXiao()
    {
        hidechoseOutLine(seleNewXiao);
        seleNewXiao = null;
    }


    void clearSeleXiao()
    {
        hidechoseOutLine((seleXiao).GetChild(0));
        seleXiao = null;
    }

    /// <summary>
    /// Used by Click_da when a filled slot is clicked while a large tray piece is pending.
    /// </summary>
    void clearSeleNewDA()
    {
        hidechoseOutLine(seleNewDA);
        seleNewDA = null;
    }


    void clearSeleDA()
    {
        hidechoseOutLine(seleDA.GetChild(0));
        seleDA = null;
    }

    /// <summary>
    /// Handles a click on a small slot. Clicking the picked slot again cancels. With nothing
    /// picked, a pending tray piece fills an empty slot, or a filled slot is picked up. With a slot
    /// picked, an empty target receives its piece, while a filled target only cancels. Example:
    /// btn8 filled and picked, then empty btn13 clicked: btn8's first child is hidden, btn13's is
    /// shown, and checkOver then sees btn8 empty.
    /// </summary>
    public void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        bool canMove = tr.GetChild(0).gameObject.activeSelf;
        // A filled slot cannot take a tray piece, so a pending one is let go and the click goes on
        // to pick up or move.
        if (canMove && seleNewXiao != null)
        {
            clearSeleNewXiao();
        }
        // A second click on the picked slot cancels it without calling checkOver.
        if (seleXiao == tr)
        {
            hidechoseOutLine(seleXiao.GetChild(0));
            seleXiao = null;
            return;
        }
        if (seleXiao == null)//当前没有选中的
        {
            if (seleNewXiao != null)//有替换小
            {
                // Only an empty slot gets here with seleNewXiao set, since a filled one cleared it
                // above. The tray piece is used up and the slot filled.
                hidechoseOutLine(seleNewXiao);
                seleNewXiao.gameObject.SetActive(false);
                seleNewXiao = null;
                tr.GetChild(0).gameObject.SetActive(true);
            }
            else if (canMove)
            {
                // A filled slot with no tray piece pending is picked up, and its piece is
                // outlined.
                seleXiao = tr;
                showchoseOutLin(tr.GetChild(0));
            }
        }
        else//已经选中有了
        {
            if (!canMove)//可以移动
            {
                // The source slot empties and the target fills, and the selection ends.
                hidechoseOutLine(seleXiao.GetChild(0));
                seleXiao.GetChild(0).gameObject.SetActive(false);
                seleXiao = null;
                tr.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                // The target is already filled, so nothing moves and the pick-up is cancelled.
                hidechoseOutLine(seleXiao.GetChild(0));
                seleXiao = null;
            }
        }
        // Runs after every move or placement; only the early cancel return skips it.
        checkOver();
    }

    /// <summary>
    /// Tests six targets against the slot markers. A target whose okRoot marker is shown stays
    /// done. Otherwise all its slots must be filled, and then their markers are hidden and the
    /// okRoot marker shown, so the pieces are used up and those slots are free again. Example: with
    /// daBtn4 and btn10 filled, target 2 empties both and shows okRoot "2".
    /// </summary>
    void checkOver()
    {
        bool ok1 = false;
        // The marker is checked first because a finished target's slots were emptied when it was
        // finished.
        if (okRoot.Find("1").gameObject.activeSelf)
        {
            ok1 = true;
        }
        else if (daBtn1.GetChild(0).gameObject.activeSelf)
        {
            daBtn1.GetChild(0).gameObject.SetActive(false);
            okRoot.Find("1").gameObject.SetActive(true);
            ok1 = true;
        }

        bool ok2 = false;
        if (okRoot.Find("2").gameObject.activeSelf)
        {
            ok2 = true;
        }
        else if (daBtn4.GetChild(0).gameObject.activeSelf && btn10.GetChild(0).gameObject.activeSelf)
        {
            daBtn4.GetChild(0).gameObject.SetActive(false);
            btn10.GetChild(0).gameObject.SetActive(false);
            okRoot.Find("2").gameObject.SetActive(true);
            ok2 = true;
        }

        bool ok3 = false;
        if (okRoot.Find("3").gameObject.activeSelf)
        {
            ok3 = true;
        }
        else if (daBtn7.GetChild(0).gameObject.activeSelf && btn12.GetChild(0).gameObject.activeSelf)
        {
            daBtn7.GetChild(0).gameObject.SetActive(false);
            btn12.GetChild(0).gameObject.SetActive(false);
            okRoot.Find("3").gameObject.SetActive(true);
            ok3 = true;
        }

        bool ok4 = false;
        if (okRoot.Find("4").gameObject.activeSelf)
        {
            ok4 = true;
        }
        else if (btn8.GetChild(0).gameObject.activeSelf && btn13.GetChild(0).gameObject.activeSelf)
        {
            btn13.GetChild(0).gameObject.SetActive(false);
            btn8.GetChild(0).gameObject.SetActive(false);
            okRoot.Find("4").gameObject.SetActive(true);
            ok4 = true;
        }


        bool ok5 = false;
        if (okRoot.Find("5").gameObject.activeSelf)
        {
            ok5 = true;
        }
        else if (btn6.GetChild(0).gameObject.activeSelf)
        {
            btn6.GetChild(0).gameObject.SetActive(false);
            okRoot.Find("5").gameObject.SetActive(true);
            ok5 = true;
        }

        bool ok6 = false;
        if (okRoot.Find("6").gameObject.activeSelf)
        {
            ok6 = true;
        }
        else if (daBtn3.GetChild(0).gameObject.activeSelf && btn11.GetChild(0).gameObject.activeSelf)
        {
            daBtn3.GetChild(0).gameObject.SetActive(false);
            btn11.GetChild(0).gameObject.SetActive(false);
            okRoot.Find("6").gameObject.SetActive(true);
            ok6 = true;
        }

        // If GetCanOp() is false, nothing happens now; the test repeats after the next slot click.
        if (ok1 && ok2 && ok3 && ok4 && ok5&&
            ok6&& GetCanOp())
        {
            onOpen();
        }
    }
    /// <summary>
    /// Swap-mode tile handler. The first click selects a tile and outlines all its children, a
    /// second click on the same tile cancels, and a click on another tile swaps their numbers.
    /// Example: tile "3" holding 3 is selected, then tile "7" holding 7 is clicked. seleNumb is 3
    /// and newSeleNumb is 7, so tile 3 now holds 7 and tile 7 holds 3; both are redrawn and check
    /// runs. Tile names must parse as integers or int.Parse throws.
    /// </summary>
    public void Click1(Transform tr)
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
        // Both values are read before either is written, so the swap needs no temporary.
        int seleNumb = GetNumb(int.Parse(seleOBJ.name));
        int newSeleNumb = GetNumb(int.Parse(go.name));

        SetNumb(seleOBJ, newSeleNumb);
        SetNumb(go, seleNumb);

        // Redrawing through init also removes the outline that showOutLin put on the first tile.
        initBtnNumb(go);
        initBtnNumb(seleOBJ);
        seleOBJ = null;
        check();

    }

    /// <summary>
    /// Writes the number held by the tile named go.name; names other than "1" to "16" change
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
    /// Reads the current number of tile numb; any index outside 1 to 16 gives 0.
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
            default:
                return 0;
        }
    }

    /// <summary>
    /// Compares tile N's number with ansArray[N-1] for N from 1 to 16. An answer of 0 compares the
    /// tile with itself and so always passes. Example: with ansArray[0] = 5, tile "1" must hold 5,
    /// while a 0 there accepts any number. Entries are unboxed with (int), so ansArray must hold
    /// sixteen boxed ints, and onOpen runs only when every comparison passes and GetCanOp() is
    /// true.
    /// </summary>
    void check()
    {
        if (numb1 == ((int)ansArray[0] == 0 ? numb1 : (int)ansArray[0]))
        {
            if (numb2 == (((int)ansArray[1]) == 0 ? numb2 : (int)ansArray[1]))
            {
                if (numb3 == (((int)ansArray[2]) == 0 ? numb3 : (int)ansArray[2]))
                {
                    if (numb4 == (((int)ansArray[3]) == 0 ? numb4 : (int)ansArray[3]))
                    {
                        if (numb5 == (((int)ansArray[4]) == 0 ? numb5 : (int)ansArray[4]))
                        {
                            if (numb6 == (((int)ansArray[5]) == 0 ? numb6 : (int)ansArray[5]))
                            {
                                if (numb7 == (((int)ansArray[6]) == 0 ? numb7 : (int)ansArray[6]))
                                {
                                    if (numb8 == (((int)ansArray[7]) == 0 ? numb8 : (int)ansArray[7]))
                                    {
                                        if (numb9 == (((int)ansArray[8]) == 0 ? numb9 : (int)ansArray[8]))
                                        {
                                            if (numb10 == (((int)ansArray[9]) == 0 ? numb10 : (int)ansArray[9]))
                                            {
                                                if (numb11 == (((int)ansArray[10]) == 0 ? numb11 : (int)ansArray[10]))
                                                {
                                                    if (numb12 == (((int)ansArray[11]) == 0 ? numb12 : (int)ansArray[11]))
                                                    {
                                                        if (numb13 == (((int)ansArray[12]) == 0 ? numb13 : (int)ansArray[12]))
                                                        {
                                                            if (numb14 == (((int)ansArray[13]) == 0 ? numb14 : (int)ansArray[13]))
                                                            {
                                                                if (numb15 == (((int)ansArray[14]) == 0 ? numb15 : (int)ansArray[14]))
                                                                {
                                                                    if (numb16 == (((int)ansArray[15]) == 0 ? numb16 : (int)ansArray[15]) && GetCanOp())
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
    /// Swap-mode counterpart of hidechoseOutLine, applied to every child of a tile.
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
    /// Outlines every child of a tile, hidden ones included, so the visible number is covered
    /// whichever it is.
    /// </summary>
    void showOutLin(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = true;
        }
    }

    /// <summary>
    /// Redraws a tile: every child is hidden, then the child whose name is the tile's current
    /// number is shown. A tile holding 7 must therefore have a child named "7".
    /// </summary>
    void initBtnNumb(GameObject go)
    {
        // Hiding first leaves only the new number's child visible.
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
    /// Hides every child of a tile and removes its outline and material.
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

    // Update is called once per frame
    void Update()
    {

    }
}
