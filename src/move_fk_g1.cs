/*
 * Runs a sliding-tile puzzle on an xCount by yCount grid. btnList holds the solved order 1..n row
 * by row, list holds the current order, and the tile numbered noneNumb stands for the blank.
 * btnRoot children named by tile number are the tiles; posRoot children named 1..n are slot
 * positions, and the posRoot child named noneNumb is also moved to mark where the blank is. init
 * shuffles and lays out the tiles, Click1 slides a tile beside the blank through move1, and check
 * calls onOpen once list matches btnList.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class move_fk_g1 : baseGuizi
{
  /// <summary>
  /// Solved order, filled once in Start; check compares list against it.
  /// </summary>
  private int[,] btnList;
    /// <summary>
    /// Current tile number at each [row, column]; rows run over xCount and columns over yCount.
    /// </summary>
    private int[,] list;
    private Transform btnRoot;
    private Transform PosRoot;

    /// <summary>
    /// Starting position of the posRoot slot named noneNumb, kept because init and move1 move that
    /// slot to mark the blank.
    /// </summary>
    private Vector3 oldPos;
    private bool isOver;
    /// <summary>
    /// Set by the first init, so OnEnable reshuffles only after Start has found btnRoot and
    /// posRoot; on first enable OnEnable runs before Start.
    /// </summary>
    private bool isInit;

public int noneNumb;//没有编号的数字对应的编号
[Header("xCount --多少行  yCount---每行多少个")]
    public int xCount;
    [Header("xCount --多少行  yCount---每行多少个")]
    public int yCount;
    [Header("如果题目唯一，请设置里面的值")]
    public int[] oneAns;
     void Start()
    {
	
        // Zero inspector values fall back to a 3 by 3 grid with tile 9 as the blank.
        if (noneNumb == 0)
            noneNumb = 9;
        if (xCount == 0)
        {
            xCount = 3;
        }
        if (yCount == 0)
        {
            yCount = 3;
        }
        btnList = new int[xCount, yCount];
        int indexI = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                indexI++;
                btnList[i, j] = indexI;
            }
        }
        list = new int[xCount, yCount];
        indexI = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                indexI++;
                list[i, j] = indexI;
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
        if (isInit)
            init();
    }
	void init()
	{
	// Restores the slot first, because the layout loop below reads every slot by name, including
	// the one that marked the old blank.
	PosRoot.Find(noneNumb + "").localPosition = oldPos;
	
        ArrayList randomList = new ArrayList();
        for (int i = 0; i < xCount * yCount; i++)
        {
            randomList.Add(i + 1);
        }
		  // An oneAns whose length equals the tile count is used as the layout as is, without the
		  // parity check; any other length gets a random shuffle.
		  if (oneAns.Length == randomList.Count)
		  {
		  		for (int i = 0; i < randomList.Count; i++)
		  		{
		  		    randomList[i] = oneAns[i];
		  		}
		  }
		  else
		  {
				
		    		   randomList = RandomSort(randomList);
		    	}
        int index = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                list[i, j] = (int)randomList[index];
                index++;
            }
        }
        index = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                index++;
                // Tile list[i, j] goes to slot index, so the slot named k takes the k-th entry in
                // row-major order.
                btnRoot.Find(list[i, j] + "").localPosition = PosRoot.Find(index + "").localPosition;
            }
        }
        isInit = true;
        int blankIndex = getINdexNumb(noneNumb);
        if (blankIndex == -1)
            return;
        // Moves the blank marker onto the blank's slot; e.g. in a 3 by 3 grid with the blank at
        // [1, 2], getINdexNumb gives 5 and slot 6 is used.
        PosRoot.Find(noneNumb + "").localPosition = PosRoot.Find((blankIndex + 1) + "").localPosition;
    }
    /// <summary>
    /// Returns the 0-based row-major position of numb in list, or -1 if it is absent.
    /// </summary>
    int getINdexNumb(int numb)
    {
        int index = 0;
        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                if (list[i, j] == numb)
                {
                    print(index);
                    return index;
                }
                index++;
            }
        }
        return -1;
    }
    bool isInList(int numb)//是否在里面
    {
        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                if (list[i, j] == numb)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Returns {row, column} of numb in list, or null if it is absent.
    /// </summary>
    int[] GetIndex(int numb) //获取索引
    {
        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                if (list[i, j] == numb)
                {
                    return new int[] { i, j };
                }
            }
        }
        print(123123123);
        return null;
    }
    bool canOP = true;// 同一时间只能移动一个物体
    /// <summary>
    /// go.name must parse as a tile number. The checks look left, right, up and down; noneNumb
    /// appears at most once in list, so at most one matches, and a tile with no blank neighbour
    /// does nothing.
    /// </summary>
    public void Click1(GameObject go)
    {
        if (isOver || !canOP)
        {
            return;
        }
        int numb = int.Parse(go.name);
        int[] indexs = GetIndex(numb);
        if (indexs == null)
            return;
        //是否可以交互 //是否在列表里面
        if (indexs[1] - 1 >= 0 && list[indexs[0], indexs[1] - 1] == noneNumb)              // 左边                
        {

            move1(go.transform, indexs, new int[] { indexs[0], indexs[1] - 1 });
        }           // 右边                 
        else if (indexs[1] + 1 < yCount && list[indexs[0], indexs[1] + 1] == noneNumb)                 
        {
            move1(go.transform, indexs, new int[] { indexs[0], indexs[1] + 1 });
        }                 // 上边                 
        else if (indexs[0] - 1 >= 0 && list[indexs[0] - 1, indexs[1]] == noneNumb)                 
        {
            move1(go.transform, indexs, new int[] { indexs[0] - 1, indexs[1] });
        }                 // 下边                
        else if (indexs[0] + 1 < xCount && list[indexs[0] + 1, indexs[1]] == noneNumb)                 
        {
            move1(go.transform, indexs, new int[] { indexs[0] + 1, indexs[1] });
        }
        
    }
    /// <summary>
    /// Tweens the tile onto the blank marker, moves the marker to the tile's old place and swaps
    /// the two list entries. list changes at once while the tween runs; canOP stays false until the
    /// tween is killed, by default on completion.
    /// </summary>
    void move1(Transform tr, int[] star, int[] target)
    {
        canOP = false;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Vector3 starPos = tr.localPosition;
		DG.Tweening.ShortcutExtensions.DOLocalMove(tr, PosRoot.Find(list[target[0], target[1]] + "").localPosition,0.3f).OnKill(()=>{
		
		 canOP = true;
		});
		// Must follow reading the tween target, since it overwrites that same slot.
		PosRoot.Find(list[target[0], target[1]] + "").localPosition = starPos;
        list[star[0], star[1]] = noneNumb;
        list[target[0], target[1]] = int.Parse(tr.name);
		
        check();
    }
    /// <summary>
    /// Runs after every move and stops at the first cell that differs from btnList, so onOpen fires
    /// only when every cell matches, the blank included.
    /// </summary>
    void check() //检查
    {

        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                if (list[i, j] != btnList[i, j])
                {
                    return;
                }
            }
        }
        onOpen();
    }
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
    /// Draws indices at random, skipping repeats, until each is taken once, giving a permutation;
    /// if canPass rejects it, the result is shuffled again recursively until one passes.
    /// </summary>
    public ArrayList RandomSort(ArrayList array)
    {
        int len = array.Count;//ArryList的长度
        System.Collections.Generic.List<int> List = new System.Collections.Generic.List<int>();//产生的数作为下标
        ArrayList newlist = new ArrayList();//新的ArryList存储生成的数
        System.Random ra = new System.Random();
        int count = 0;//新的ArryList的长度
        while (List.Count < len)//利用循环生成不同的随机数
        {
            int temp = ra.Next(0, len);
            if (!List.Contains(temp))//判断List列表中是否包含生成的随机数，包含就不存储，过滤重复的随机数
            {
                List.Add(temp);
                newlist.Add(array[temp]);//把随机出来的不同的索引对应的值放到新的ArryList里。新的ArryList是随机的
                count++;
            }
        }
        if (canPass(newlist))
        {                 
            return newlist;
        }
        return RandomSort(newlist);
    }
    /// <summary>
    /// 判断每个数左边的数字里面有几个比较小的，记录出来，然后加到一起
    /// </summary>
    int GetLessSelfCount(int index, ArrayList newlist)
    {
        // The blank counts 0 and is never counted as smaller; e.g. with noneNumb 9, the list 2, 9,
        // 1, 3 gives 0, 0, 0 and 2.
        int selfValue = (int)newlist[index];
        if (selfValue == noneNumb)
            return 0;
        int count = 0;
        for (int i = 0; i < index; i++)
        {

            if ((int)newlist[i] < selfValue && noneNumb != (int)newlist[i])
            {
                count++;
            }
        }
        print("count===="+count);
        return count;
    }
    bool canPass(ArrayList newlist)//是否能打乱数列表
    {
        int all = 0;
        for (int i = 0; i < newlist.Count; i++)
        {
            all += GetLessSelfCount(i, newlist);
        }
        print("all===="+all);
        // An even total is accepted: 2, 9, 1, 3 sums to 2 and passes, while 1, 2, 3 sums to 0 + 1
        // + 2 = 3 and is rejected.
        if (all % 2 == 0)
        {
            return true;
        }
        return false;
    }
}
