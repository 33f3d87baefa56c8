/*
 * Runs a sliding-row puzzle with a left row zuoTrRoot and a right row youTrRoot of transforms
 * placed at slot markers under "pos". Left slots are named from "1" and right slots from "7".
 * Buttons 1 and 3 rotate the left or right row by one step, and button 2 swaps the fourth left
 * piece with the first right piece. After each press check compares every piece's name with its
 * slot number. When all match and GetCanOp allows it, the puzzle calls onOpen and locks.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class g5_game_qiu : baseGuizi
{
    Transform posRoot;
    Transform btn1, btn2, btn3;
    bool isOver;
    /// <summary>
    /// Array order is the puzzle state: index i of zuoTrRoot sits at slot i+1 and index i of
    /// youTrRoot at slot i+7.
    /// </summary>
    public Transform[] zuoTrRoot;
    public Transform[] youTrRoot;
    bool isInit;

    #region Unity回调方法

    void Start()
    {
        posRoot = transform.Find("pos");
        btn1 = transform.Find("btn/1");
        btn2 = transform.Find("btn/2");
        btn3 = transform.Find("btn/3");

        NewEventInterface.AddOnEvent(btn1, Click);
        NewEventInterface.AddOnEvent(btn2, Click);
        NewEventInterface.AddOnEvent(btn3, Click);
        init();
        isInit = true;
    }
    private void OnEnable()
    {
        // On the first activation OnEnable runs before Start, while posRoot is still unset, so it
        // waits for Start to place the pieces.
        if (!isInit) { return; }
        // The arrays are not reset, so re-enabling snaps each piece to the slot of its current
        // index and keeps the arrangement.
        init();
    }
    #endregion



    void init()
    {
        for (int i = 0; i < zuoTrRoot.Length; i++)
        {
            zuoTrRoot[i].localPosition = posRoot.Find((i + 1).ToString()).localPosition;
        }
        for (int i = 0; i < youTrRoot.Length; i++)
        {
            youTrRoot[i].localPosition = posRoot.Find((i + 7).ToString()).localPosition;
        }
    }

    void change(Transform tr)
    {
        Transform[] rowTemp = null;
        if (tr == btn1)
        {
            rowTemp = zuoTrRoot;
        }
        else if(tr == btn3)
        {
            rowTemp = youTrRoot;
        }
        // Button 2 must never reach here; rowTemp stays null for any button except 1 and 3.
        Transform[] rowTempNEW = new Transform[rowTemp.Length];
        // Shifts the row one place toward index 0 and wraps the first piece to the end, e.g.
        // [A,B,C] becomes [B,C,A].
        for (int i = 0; i < rowTemp.Length; i++)
        {
            if (i + 1 == rowTemp.Length)
            {
                rowTempNEW[i] = rowTemp[0];
            }
            else
            {
                rowTempNEW[i] = rowTemp[i + 1];
            }
        }
        if (tr == btn1)
        {
            zuoTrRoot = rowTempNEW;
        }
        else if (tr == btn3)
        {
            youTrRoot = rowTempNEW;
        }
         // The row has been reordered, so move tweens each piece to the slot of its new index.
         move(tr);
    }
    void move(Transform tr)
    {
        if (tr == btn1)
        {
            for (int i = 0; i < zuoTrRoot.Length; i++)
            {
                zuoTrRoot[i].DOLocalMove(posRoot.Find((i + 1).ToString()).localPosition, 0.2f);
            }
        }
        else if(tr == btn3)
        {
            for (int i = 0; i < youTrRoot.Length; i++)
            {
                youTrRoot[i].DOLocalMove(posRoot.Find((i + 7).ToString()).localPosition, 0.2f);
            }
        }
       
    }

    /// <summary>
    /// Needs at least four left pieces and one right piece; the two pieces trade places and tween
    /// over 0.2 seconds to slots "4" and "7".
    /// </summary>
    void change2()
    {
        Transform CHange1 = zuoTrRoot[3];
        Transform CHange2 = youTrRoot[0];
        zuoTrRoot[3] = CHange2;
        youTrRoot[0] = CHange1;
        zuoTrRoot[3].DOLocalMove(posRoot.Find("4").localPosition, 0.2f);
        youTrRoot[0].DOLocalMove(posRoot.Find("7").localPosition, 0.2f);
    }

    /// <summary>
    /// Solved only when every piece's GameObject name equals its slot number, e.g. the piece at
    /// left index 2 must be named "3".
    /// </summary>
    bool check()
    {
        for (int i = 0; i < zuoTrRoot.Length; i++)
        {
            if (zuoTrRoot[i].name != (i + 1).ToString())
            {
                return false;
            }
        }
        for (int i = 0; i < youTrRoot.Length; i++)
        {
            if (youTrRoot[i].name != (i + 7).ToString())
            {
                return false;
            }
        }
        return true;
    }

    void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        if (tr == btn1)
        {
            change(tr);
        }
        else if(tr == btn2)
        {
            change2();
        }
        else if (tr == btn3)
        {
            change(tr);
        }
        if (check())
        {
            // If GetCanOp refuses, isOver stays false and the puzzle can still be played.
            if (!GetCanOp())
            {
                return;
            }
            onOpen();
            isOver = true;
        }
        
    }
}
