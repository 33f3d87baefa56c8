/*
 * Runs a sliding-block puzzle on a 20-cell grid of 4 rows by 5 columns, where cell index = row * 5
 * + column. Blocks store 1-based seats, while allSeat and PointTrans use 0-based cells. Clicking a
 * block works out which of four directions are free. With one free direction the block moves at
 * once; with several, direction buttons appear and Click_dir makes the chosen move. Each move
 * clears the old cells, marks the new ones, updates the block's seats and tweens it. The puzzle
 * opens when the four-cell block reaches ansArr and GetCanOp allows it. The reset button restores
 * every block.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class huarongRoad : baseGuizi
{   
    /// <summary>
    /// Every block, each carrying a huarong_item; their starting local positions are saved in
    /// old_POS.
    /// </summary>
    public Transform[] allTrans;
    /// <summary>
    /// One target point per grid cell, indexed 0 to 19.
    /// </summary>
    public Transform[] PointTrans;
    /// <summary>
    /// Slot 0 and 1 step by -1 and +1 within a row, slot 2 and 3 by -5 and +5 within a column,
    /// matching moveDir.
    /// </summary>
    public Transform[] dirBtn;
    public Transform dirBtnRoot;
    public Transform curItem;
    public Transform reDataBtn;
    Canvas canvas;
    /// <summary>
    /// Per direction slot, the 0-based cell the block's first seat would move to, or -1 when
    /// blocked; filled by Click and read by Click_dir.
    /// </summary>
    int[] moveDir;
    /// <summary>
    /// The 1-based seats the four-cell block must occupy, compared in the same order as its seats
    /// array.
    /// </summary>
    public int[] ansArr;
    /// <summary>
    /// The block last clicked, which Click_dir moves.
    /// </summary>
    huarong_item item;
    Vector2[] old_POS;
    bool isInit;
    void Start()
    {
        reDataBtn = transform.Find("reDataBtn");
        NewEventInterface.AddOnEvent(reDataBtn, reDataBtnClick);
        canvas = GameObject.Find("Canvas_ui").transform.GetComponent<Canvas>();
        old_POS = new Vector2[allTrans.Length];
        for (int i = 0; i < allTrans.Length; i++)
        {
            old_POS[i] = allTrans[i].localPosition;
           NewEventInterface.AddOnEvent(allTrans[i], Click);
            // Seats are 1-based, so seat 1 marks allSeat[0].
            int[] tempArr = allTrans[i].GetComponent<huarong_item>().seats;
            for (int j = 0; j < tempArr.Length; j++)
            {
                allSeat[tempArr[j] - 1] = true;
                print(tempArr[j] + "--" + true);
            }
        }
        for (int i = 0; i < dirBtn.Length; i++)
        {
            NewEventInterface.AddOnEvent(dirBtn[i], Click_dir, i);
        }

        NewEventInterface.AddOnEvent(dirBtnRoot.Find("bg"), Click111);
        isInit = true;
    }

    void reDataBtnClick(Transform tr)
    {
        init();
    }

    void init()
    {
        // Rebuilds occupancy from scratch. Each block's seats are restored by its own init before
        // being read, so the starting cells are the ones marked.
        allSeat= new bool[20];
        for (int i = 0; i < allTrans.Length; i++)
        {
            // A slide still running is stopped first, so it cannot carry the block off again.
            allTrans[i].DOKill();
            allTrans[i].localPosition = old_POS[i];
            allTrans[i].GetComponent<huarong_item>().init();
            int[] tempArr = allTrans[i].GetComponent<huarong_item>().seats;
            for (int j = 0; j < tempArr.Length; j++)
            {
                allSeat[tempArr[j] - 1] = true;
            }
        }
        dirBtnRoot.gameObject.SetActive(false);
    }

    void Click111(Transform tr)
    {
        
    }

    void Click_dir(Transform tr,params object[] agrs)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // The buttons are hidden first; agrs[0] is the slot index registered for that button in
        // Start.
        dirBtnRoot.gameObject.SetActive(false);
        int index = (int)agrs[0];
        if (item.itemType==1)
        {
            if (moveDir[index] != -1)
            {
                int beginSeat = item.seats[0] - 1;
                // Old cells are cleared before new ones are set because they overlap on a one-step
                // move. Example: a two-cell block on cells 1 and 2 moving right clears 1 and 2,
                // then sets 2 and 3, leaving 2 occupied.
                setValue(beginSeat, false);
                setValue(moveDir[index], true);
                item.seats[0] = moveDir[index] + 1;
                curItem.DOLocalMove(PointTrans[moveDir[index]].localPosition, 0.2f);

            }
        }
        else if(item.itemType == 2)
        {
            if (moveDir[index] != -1)
            {
                
                int beginSeat = item.seats[0] - 1;
                int beginSeat1 = item.seats[1] - 1;
                setValue(beginSeat, false);
                setValue(beginSeat1, false);
                setValue(moveDir[index], true);
                setValue(moveDir[index]+1, true);
                item.seats[0] = moveDir[index] + 1;
                item.seats[1] = moveDir[index] + 2;
                // A two-cell block sits at the midpoint of its two target points.
                Vector2 pos = new Vector2((PointTrans[moveDir[index]].localPosition.x + PointTrans[moveDir[index] + 1].localPosition.x)/2, (PointTrans[moveDir[index]].localPosition.y + PointTrans[moveDir[index] +1].localPosition.y) / 2);
                curItem.DOLocalMove(pos, 0.2f);
            }
        }
        else if (item.itemType == 3)
        {
            if (moveDir[index] != -1)
            {
                //中点位置
                int beginSeat0 = item.seats[0] - 1;
                // The four-cell block's cells are its top-left target t and t + 1, t + 5, t + 6.
                // Example: t = 6 gives 1-based seats 7, 8, 12, 13.
                int beginSeat1 = item.seats[1] - 1;
                int beginSeat2 = item.seats[2] - 1;
                int beginSeat3 = item.seats[3] - 1;
                setValue(beginSeat0, false);
                setValue(beginSeat1, false);
                setValue(beginSeat2, false);
                setValue(beginSeat3, false);
                setValue(moveDir[index], true);
                setValue(moveDir[index] + 1, true);
                setValue(moveDir[index] + 5, true);
                setValue(moveDir[index] + 6, true);
                item.seats[0] = moveDir[index] + 1;
                item.seats[1] = moveDir[index] + 2;
                item.seats[2] = moveDir[index] + 6;
                item.seats[3] = moveDir[index] + 7;

                for (int i = 0; i < item.seats.Length; i++)
                {
                    print(item.seats[i]);
                }
                // x is the midpoint across a row and y the midpoint down a column, which centres
                // the block on its four cells.
                float x = (PointTrans[moveDir[index]].localPosition.x + PointTrans[moveDir[index] + 1].localPosition.x) / 2;
                float y = (PointTrans[moveDir[index]].localPosition.y + PointTrans[moveDir[index] + 5].localPosition.y) / 2;
                Vector2 pos = new Vector2(x, y);
                curItem.DOLocalMove(pos, 0.2f);

                // Only a move of the four-cell block can complete the puzzle.
                for (int i = 0; i < item.seats.Length; i++)
                {
                    if (item.seats[i] != ansArr[i])
                    {
                        return;
                    }
                }

                if (GetCanOp())
                {
                    onOpen();
                }
            }
        }
        
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void Awake()
    {
        base.Awake();
    }
    void Click_onDrag(Transform tr)
    {
        print(tr.name);
    }
    void checkMove(Transform tr)
    {
        if(tr.name=="1")
        {

        }
    }
    /// <summary>
    /// Clears moveDir, remembers the block, then tests the four directions by cell type. The same
    /// rule moves the block directly or shows the buttons for Click_dir.
    /// </summary>
    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        moveDir = new int[4] { -1, -1, -1, -1 };
        int moveNum = 0;
        item = tr.GetComponent<huarong_item>();
        curItem = tr;
        if (item.itemType==1)
        {
            int beginSeat = item.seats[0] - 1;
            if (CanMove(beginSeat, 1, -1))
            {
                moveDir[0] = (beginSeat - 1);
                moveNum++;
            }
            if (CanMove(beginSeat, 1, 1))
            {
                moveDir[1] = (beginSeat + 1);
                moveNum++;
            }

            if (CanMove(beginSeat, 2, -5))
            {
                moveDir[2] = (beginSeat - 5);
                moveNum++;
            }

            if (CanMove(beginSeat, 2, 5))
            {
                moveDir[3] = (beginSeat + 5);
                moveNum++;
            }
            // With exactly one free direction the block moves without asking; with none nothing
            // happens.
            if (moveNum == 1)
            {
                for (int i = 0; i < moveDir.Length; i++)
                {
                    if (moveDir[i] != -1)
                    {
                        setValue(beginSeat, false);
                        setValue(moveDir[i], true);
                        item.seats[0] = moveDir[i] + 1;
                        tr.DOLocalMove(PointTrans[moveDir[i]].localPosition, 0.2f);
                        return;
                    }
                }
            }
            else if (moveNum > 1)
            {
                dirBtnRoot.gameObject.SetActive(true);
                // The button group is placed on the clicked block, and only buttons for free
                // directions are shown.
                dirBtnRoot.localPosition = tr.localPosition;
                for (int i = 0; i < moveDir.Length; i++)
                {
                    if (moveDir[i] != -1)
                    {
                        dirBtn[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        dirBtn[i].gameObject.SetActive(false);
                    }
                }

            }
        }
        else if (item.itemType == 2)
        {
            int beginSeat = item.seats[0] - 1;
            int beginSeat1 = item.seats[1] - 1;
            // The left test uses the first cell and the right test the second, but both store the
            // new first cell. Example: cells 6 and 7 check 8 to go right, and the new first cell
            // is 7.
            if (CanMove(beginSeat, 1, -1))
            {
                print("可以左移");
                moveNum++;
                moveDir[0] = beginSeat - 1;
            }
            if (CanMove(beginSeat1, 1, 1))
            {
                print("可以右移");
                moveNum++;
                moveDir[1] = (beginSeat + 1);
            }

            // Vertical moves need both cells free in the target row.
            if (CanMove(beginSeat, 2, -5)&&CanMove(beginSeat1,2,-5))
            {
                print("可以上移");
                moveNum++;
                moveDir[2] = (beginSeat - 5);
            }

            if (CanMove(beginSeat, 2, 5) && CanMove(beginSeat1, 2, 5))
            {
                print("可以下移");
                moveNum++;
                moveDir[3] = (beginSeat + 5);
            }
            if (moveNum == 1)
            {
                for (int i = 0; i < moveDir.Length; i++)
                {
                    if (moveDir[i] != -1)
                    {
                        setValue(beginSeat, false);
                        setValue(beginSeat1, false);
                        setValue(moveDir[i], true);
                        setValue(moveDir[i]+1, true);
                        item.seats[0] = moveDir[i] + 1;
                        item.seats[1] = moveDir[i] + 2;
                        Vector2 pos = new Vector2((PointTrans[moveDir[i]].localPosition.x + PointTrans[moveDir[i] + 1].localPosition.x)/2, (PointTrans[moveDir[i]].localPosition.y + PointTrans[moveDir[i] + 1].localPosition.y) / 2);
                        tr.DOLocalMove(pos, 0.2f);
                        return;
                    }
                }
            }
            else if (moveNum > 1)
            {
                dirBtnRoot.gameObject.SetActive(true);
                dirBtnRoot.localPosition = tr.localPosition;
                for (int i = 0; i < moveDir.Length; i++)
                {
                    if (moveDir[i] != -1)
                    {
                        dirBtn[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        dirBtn[i].gameObject.SetActive(false);
                    }
                }

            }
        }
        else if (item.itemType == 3)
        {
            int beginSeat = item.seats[0] - 1;
            int beginSeat1 = item.seats[1] - 1;
            int beginSeat2 = item.seats[2] - 1;
            int beginSeat3 = item.seats[3] - 1;
            // Relies on seats being ordered top-left, top-right, bottom-left, bottom-right. Left
            // and right test the side column of both rows, up tests the top cells and down tests
            // the bottom cells.
            if (CanMove(beginSeat, 1, -1)&&CanMove(beginSeat2,1,-1))
            {
                print("可以左移");
                moveNum++;
                moveDir[0] = (beginSeat - 1);
            }
            if (CanMove(beginSeat1, 1, 1)&&CanMove(beginSeat3,1,1))
            {
                print("可以右移");
                moveNum++;
                moveDir[1] = (beginSeat + 1);
            }

            if (CanMove(beginSeat, 2, -5)&&CanMove(beginSeat1,2,-5))
            {
                print("可以上移");
                moveNum++;
                moveDir[2] = (beginSeat - 5);
            }

            if (CanMove(beginSeat2, 2, 5) && CanMove(beginSeat3, 2, 5))
            {
                print("可以下移");
                moveNum++;
                moveDir[3] = (beginSeat + 5);
            }
            if (moveNum == 1)
            {
                for (int i = 0; i < moveDir.Length; i++)
                {
                    if (moveDir[i] != -1)
                    {
                        setValue(beginSeat, false);
                        setValue(beginSeat1, false);
                        setValue(beginSeat2, false);
                        setValue(beginSeat3, false);

                        setValue(moveDir[i], true);
                        setValue(moveDir[i]+1, true);
                        setValue(moveDir[i]+5, true);
                        setValue(moveDir[i]+6, true);

                        item.seats[0] = moveDir[i] + 1;
                        item.seats[1] = moveDir[i] + 2;
                        item.seats[2] = moveDir[i] +6;
                        item.seats[3] = moveDir[i] +7;
                        //0,1,5,6
                        
                        for (int j = 0; j < item.seats.Length; j++)
                        {
                            print(item.seats[j]);
                        }
                        float x = (PointTrans[moveDir[i]].localPosition.x + PointTrans[moveDir[i] + 1].localPosition.x) / 2;
                        float y = (PointTrans[moveDir[i]].localPosition.y + PointTrans[moveDir[i]+ 5].localPosition.y) / 2;
                        Vector2 pos = new Vector2(x, y);
                        tr.DOLocalMove(pos, 0.2f);

                        // break rather than return, so the win check below still runs after this
                        // move.
                        break;
                    }
                }
                //移动完判断是否相同，相同执行op
                for(int i = 0; i < item.seats.Length; i++)
                {
                    if (item.seats[i]!=ansArr[i])
                    {
                        return;
                    }
                }
                // GetCanOp gates onOpen, so matching ansArr alone does not open it.
                if (GetCanOp())
                {
                    onOpen();
                }
            }
            else if (moveNum > 1)
            {
                dirBtnRoot.gameObject.SetActive(true);
                dirBtnRoot.localPosition = tr.localPosition;
                for (int i = 0; i < moveDir.Length; i++)
                {
                    if (moveDir[i] != -1)
                    {
                        dirBtn[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        dirBtn[i].gameObject.SetActive(false);
                    }
                }
            }
        }


    }

    //如果多个全部能移动
    void canMoveAll(huarong_item item)
    {
        // Builds one direction array per cell of the block, each cell treated on its own, then
        // compares the first against the others with checkList, stopping at the first difference.
        List<int[]> tempList = new List<int[]>();
        int[] tempArr = new int[item.seats.Length];
        for (int a = 0; a < item.seats.Length; a++)
        {
            int beginSeat = item.seats[a] - 1;
            int moveNum = 0;
            int[] moveDir = new int[4] { -1, -1, -1, -1 };
            if (CanMove(beginSeat, 1, -1))
            {
                moveDir[0] = (beginSeat - 1);
                moveNum++;
            }
            if (CanMove(beginSeat, 1, 1))
            {
                moveDir[1] = (beginSeat + 1);
                moveNum++;
            }

            if (CanMove(beginSeat, 2, -5))
            {
                moveDir[2] = (beginSeat - 5);
                moveNum++;
            }

            if (CanMove(beginSeat, 2, 5))
            {
                moveDir[3] = (beginSeat + 5);
                moveNum++;
            }
            tempList.Add(moveDir);
        }
        //判断数组相同则返回数组，否则返回null多的几个数组
        if (tempList.Count == 2)
        {
            checkList(tempList[0], tempList[1]);
        }
        else if (tempList.Count == 4)
        {
            if (!checkList(tempList[0], tempList[1]))
            {
                return;
            }
            if (!checkList(tempList[0], tempList[2]))
            {
                return;
            }
            checkList(tempList[0], tempList[3]);
        }

    }

    /// <summary>
    /// True only for equal lengths with every element equal in order.
    /// </summary>
    bool checkList(int[] list1, int[] list2)
    {
        if (list1.Length != list2.Length)
        {
            return false;
        }
        for (int i = 0; i < list1.Length; i++)
        {
            if (list1[i] != list2[i])
            {
                return false;
            }
        }
        return true;
    }
    void Click_onBeginDrag(Transform tr)
    {
    }
    





    /// <summary>
    /// Occupancy of the 20 cells by 0-based index; true means taken.
    /// </summary>
    bool[] allSeat = new bool[20] ;

    /// <summary>
    /// info is a 0-based cell, type 1 moves within a row (dir ±1) and type 2 within a column (dir
    /// ±5). Returns true when the target is on the grid, keeps the row or column, and is free.
    /// </summary>
    bool CanMove(int info, int type, int dir)
    {

        if (info + dir < 0)
        {
            return false;
        }
        else if (info + dir >= 20)
        {
            return false;
        }
        else
        {
            int r = 0;
            // s is the column and d the row; for info 7, s = 2 and d = 1.
            int s = info % 5;
            int d = (info - s) / 5;
            ////将军类型，判断能不能移动，上 2
            if (type == 2)
            {
                r = info + dir;
                int s1 = r % 5;
                int d2 = (r - s1) / 5;
                if (s != s1)
                {
                    return false;
                }
            }
            //将军类型，判断能不能移动，左右 1
            else if (type == 1)
            {
                r = info + dir;
                int s1 = r % 5;
                int d2 = (r - s1) / 5;
                // Blocks wrapping across rows: info 4 with dir +1 gives r = 5, whose row 1 differs
                // from row 0.
                if (d != d2)
                {
                    return false;
                }

            }
            return !allSeat[r];
        }
    }

    /// <summary>
    /// Writes without bounds checks; callers pass cells already validated by CanMove or taken from
    /// the seats.
    /// </summary>
    void setValue(int set,bool value = true)
    {
        allSeat[set] = value;
    }
    
}
