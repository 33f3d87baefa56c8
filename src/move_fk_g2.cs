/*
 * Runs a sliding-tile puzzle on xCount rows by yCount columns of tiles numbered 1 to
 * xCount*yCount, with tile noneNumb as the blank. Start builds the solved layout and records the
 * blank marker's position, then init deals a random solvable layout onto the cell markers. Click1
 * slides a clicked tile into an adjacent blank cell; move1 tweens it, updates the layout and moves
 * the blank marker, and check calls onOpen once the layout matches the solved one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class move_fk_g2 : baseGuizi
{
    int[,] btnList;//btn对应坐标的编号
    /// <summary>
    /// list[row, column] holds the number of the tile in that cell; the cell holding noneNumb is
    /// the blank.
    /// </summary>
    int[,] list;//位置对应的编号

    public int noneNumb;//空白格子

    [Header("xCount --多少行  yCount---每行多少个")]
    public int xCount;
    [Header("xCount --多少行  yCount---每行多少个")]
    public int yCount;

    Transform btnRoot;
    /// <summary>
    /// Children are named by cell number 1 to n; the child named noneNumb doubles as a marker for
    /// wherever the blank currently is.
    /// </summary>
    Transform PosRoot;
    Vector3 oldPos;
    bool isOver;
    bool isInit;
    // Start is called before the first frame update
    void Start()
    {
        // Zero values fall back to a 3x3 grid with tile 9 as the blank.
        if (noneNumb==0)
        {
            noneNumb = 9;
        }
        if (xCount==0)
        {
            xCount = 3;
        }
        if (yCount==0)
        {
            yCount = 3;
        }
        //btn编号列表
        btnList = new int[xCount, yCount];
        int t = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int k = 0; k < yCount; k++)
            {
                t++;
                btnList[i, k] = t;
            }
        }
        //pos编号列表
        list = new int[xCount, yCount];
        t = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int k = 0; k < yCount; k++)
            {
                t++;
                list[i, k] = t;
            }
        }
        btnRoot = transform.Find("btnRoot");
        PosRoot = transform.Find("posRoot");

        oldPos = PosRoot.Find(noneNumb + "").localPosition;
        init();
    }


    private void OnEnable()
    {
        base.OnEnable();
    }

    void init()
    {
        // Restores the marker first, because the placement loop below reads it as the position of
        // cell noneNumb.
        PosRoot.Find(noneNumb + "").localPosition = oldPos;

        ArrayList al = new ArrayList();
        for (int i = 0; i < xCount * yCount; i++)
        {
            al.Add(i + 1);
        }
        al = RandomSort(al);
        int t = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int k = 0; k < yCount; k++)
            {
                list[i, k] = (int)al[t];
                t++;
            }
        }
        t=0;
        for (int i = 0; i < xCount; i++)
        {
            for (int k = 0; k < yCount; k++)
            {
                t++;
                // Cell t, counted row-major from 1, gets tile list[i,k]; if list[0,0] is 7, tile 7
                // moves to marker 1.
                btnRoot.Find(list[i, k] + "").localPosition = PosRoot.Find(t + "").localPosition;

            }
        }
        isInit = true;

        int ind = getINdexNumb(noneNumb);
        if (ind==-1)
        {
            return;
        }
        // Moves the blank marker onto the blank's cell: a blank at list[1,2] on 3x3 gives ind 5,
        // so marker 6.
        PosRoot.Find(noneNumb + "").localPosition = PosRoot.Find((ind+1) + "").localPosition;
    }

    /// <summary>
    /// Returns the 0-based row-major index of numb in list, or -1.
    /// </summary>
    int getINdexNumb(int numb)
    {
        int t = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int k = 0; k < yCount; k++)
            {
                if (list[i, k] == numb)
                {
                    print(t);
                    return t;
                }
                t++;
            }
        }
        return -1;
    }

    bool isInList(int numb)
    {
        for (int i = 0; i < xCount; i++)
        {
            for (int k = 0; k < yCount; k++)
            {
                if (list[i, k] == numb)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns {row, column} of numb, or null when absent.
    /// </summary>
    int[] GetIndex(int numb)
    {
        for (int i = 0; i < xCount; i++)
        {
            for (int k = 0; k < yCount; k++)
            {
                if (list[i, k] == numb)
                {
                    return new int[] { i,k};
                }
            }
        }
        print(123123123);
        return null;
    }


    /// <summary>
    /// False while a slide tween runs, so clicks during the animation are dropped.
    /// </summary>
    bool canOP = true;
    public void Click1(GameObject go)
    {
        if (isOver ||!canOP)
            return;
        int numb=int.Parse(go.name);
        int[] index = GetIndex(numb);
        if (index == null)
        {
            return;
        }
        // Checks left, right, up, then down; only one cell holds noneNumb, so at most one branch
        // can move.
        if (index[1] - 1 >= 0 && list[index[0], index[1] - 1] == noneNumb)
        {
            move1(go.transform, index , new int[] { index[0], index[1] - 1 });
            return;
        }
        if (index[1] + 1 <yCount && list[index[0], index[1] + 1] == noneNumb)
        {
            move1(go.transform, index, new int[] { index[0], index[1] + 1 });
            return;
        }
        if (index[0] - 1 >= 0 && list[index[0] - 1, index[1]] == noneNumb)
        {
            move1(go.transform, index, new int[] { index[0] - 1, index[1]});
            return;
        }
        if (index[0] + 1 < xCount && list[index[0] + 1, index[1]] == noneNumb)
        {
            move1(go.transform, index, new int[] { index[0] + 1, index[1]});
            return;
        }
    }

    void move1(Transform tr, int[] star, int[] target)
    {
        canOP = false;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Vector3 starPos=tr.localPosition;
        // list at target is always noneNumb here, so the tile slides to the blank marker.
        tr.DOLocalMove(PosRoot.Find(list[target[0], target[1]]+"").localPosition , 0.3f
            ).OnKill(()=> {
            canOP = true;
        });
        // The marker takes the tile's old place, keeping marker and blank together.
        PosRoot.Find(list[target[0], target[1]] + "").localPosition = starPos;
        list[star[0], star[1]] = noneNumb;
        list[target[0], target[1]] = int.Parse(tr.name);
        check();
    }

    void check()
    {

        for (int i = 0; i < xCount; i++)
        {
            for (int k = 0; k < yCount; k++)
            {
                if (list[i,k]!=btnList[i,k])
                {
                    return;
                }
            }
        }
        onOpen();
    }

    //获取key在ar中的下标
    int GetIndex(int key, ArrayList ar)
    {
        for (int i = 0; i < ar.Count; i++)
        {
            if (key == (int)ar[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Draws random indices until each of 0 to len-1 has been taken once, giving a permutation; an
    /// order canPass rejects is shuffled again recursively.
    /// </summary>
    public ArrayList RandomSort(ArrayList array)
    {
        int len = array.Count;
        List<int> ints = new List<int>();
        ArrayList newlist = new ArrayList();
        System.Random r = new System.Random();
        int sum = 0;
        while (ints.Count < len)
        {
            int val = r.Next(0, len);

            if (!ints.Contains(val))
            {
                ints.Add(val);
                newlist.Add(array[val]);
                sum++;
            }
        }

        if (canPass(newlist))
        {
            return newlist;
        }
        return RandomSort(newlist);
    }
    
    //获取左边大于自己的数量
    int GetMoreSelfCount(int index, ArrayList newlist)
    {
        int val = (int)newlist[index];
        // The blank adds no inversions, and blank entries to its left are skipped as well.
        if (val == noneNumb)
        {
            return 0;
        }
        int sum = 0;
        // For 3,1,2 the entry 2 at index 2 counts only the 3, so it adds 1 and the order totals 2.
        for (int i = 0; i < index; i++)
        {
            if ((int)newlist[i] > val&&noneNumb!= (int)newlist[i])
            {
                sum++;
            }
        }
        print("count===="+sum);
        return sum;
    }

    /// <summary>
    /// Accepts an order when the total of these counts is even; e.g. 2,1,3,... gives 1 and is
    /// rejected. With an even row length, the rows between the blank and its solved row count too.
    /// </summary>
    bool canPass(ArrayList newlist)
    {
        int sum = 0;
        for (int i = 0; i < newlist.Count; i++)
        {
            sum += GetMoreSelfCount(i, newlist);
        }
        if (yCount % 2 == 0)
        {
            // On 4x4 with blank 16 at index 5, this adds 5/4 - 15/4 = 1 - 3 = -2; an odd negative
            // total leaves -1 in C#, so it is still rejected.
            sum += newlist.IndexOf(noneNumb) / yCount - (noneNumb - 1) / yCount;
        }
        print("all====" + sum);
        if (sum % 2 == 0)
            return true;
        else return false;
    }
}
