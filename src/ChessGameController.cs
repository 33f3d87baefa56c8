/*
 * Runs a board-placement puzzle: the player selects a piece with PieceClick, then a grid cell with
 * BoardClick to place it there, and clicking an occupied cell with nothing selected sends its
 * piece back to the tray. piecesOnBoard and selectedTransform are static, so every instance shares
 * them and OnEnable can rebuild the tray and board visuals from them. Child 0 of each piece both
 * marks the selection and carries the sprite shown on the board. After each placement, Check
 * compares the layout with two answer arrays and, on a match, sends a pointer click to the click
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChessGameController : MonoBehaviour
{
    [SerializeField]
    private Transform grids;
    [SerializeField]
    private Transform pieces;
    [SerializeField]
    private GameObject click;

    /// <summary>
    /// Indexed by a piece's sibling index under pieces; each value is the sibling index of the grid
    /// cell holding that piece, or -1 while the piece is in the tray.
    /// </summary>
    private static List<int> piecesOnBoard;
    private static Transform selectedTransform;

    [SerializeField]
    private int[] piecesOnBoardAnswer;

    [SerializeField]
    private int[] piecesOnBoardAnswer1;

    // Start is called before the first frame update
    void Start()
    {
        // 该代码的含义：完成数组的初始化
        piecesOnBoard = new List<int>();
        // The piece count follows piecesOnBoardAnswer.Length, so pieces needs at least that many
        // children; SequenceEqual also means piecesOnBoardAnswer1 can only match if it has the
        // same length.
        for (int i = 0; i < piecesOnBoardAnswer.Length; i++)
        {
            piecesOnBoard.Add(-1);
        }

        for (int i = 0; i < piecesOnBoard.Count; i++)
        {
            pieces.GetChild(i).gameObject.SetActive(true);
            pieces.GetChild(i).GetChild(0).gameObject.SetActive(false);
            // Clears any selection left in the static field; because it sits inside the loop, it
            // only runs when at least one piece exists.
            selectedTransform = null;
        }
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on the first enable, so the list is built here when still
        // null, which keeps the loop below from failing; a list left by an earlier instance is
        // kept as it is.
        if (piecesOnBoard == null)
        {
            piecesOnBoard = new List<int>();
            for (int i = 0; i < piecesOnBoardAnswer.Length; i++)
            {
                piecesOnBoard.Add(-1);
            }
        }

        for (int i = 0; i < piecesOnBoard.Count; i++)
        {
            if (piecesOnBoard[i] < 0)
            {
                pieces.GetChild(i).gameObject.SetActive(true);
                // A tray piece shows its highlight only if it is the piece currently selected.
                if (selectedTransform == null || selectedTransform != pieces.GetChild(i))
                {
                    pieces.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
                else if (selectedTransform != null && selectedTransform == pieces.GetChild(i))
                {
                    pieces.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
                continue;
            } 
            // A placed piece is hidden from the tray, and its grid cell gets the sprite again from
            // the piece's child 0.
            pieces.GetChild(i).gameObject.SetActive(false);
            grids.GetChild(piecesOnBoard[i]).GetComponent<Image>().sprite =
                pieces.GetChild(i).GetChild(0).GetComponent<Image>().sprite;
        }
    }

    /// <summary>
    /// Works as a toggle: clicking another piece moves the highlight to it, and clicking the
    /// selected piece again clears the selection.
    /// </summary>
    public void PieceClick(Transform tr)
    {
        // selected check
        if (selectedTransform != null)
        {
            selectedTransform.GetChild(0).gameObject.SetActive(false);
        }

        // select
        if (selectedTransform != tr)
        {
            selectedTransform = tr;
            selectedTransform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            selectedTransform = null;
        }
    }

    public void BoardClick(Transform tr)
    {
        // With no selection, clicking a cell that holds piece i shows that piece in the tray
        // again, fades the cell to alpha 0 at once and marks the piece -1; an empty cell does
        // nothing.
        if (selectedTransform == null)
        {
            for (int i = 0; i < piecesOnBoard.Count; i++)
            {
                if (piecesOnBoard[i] == tr.GetSiblingIndex())
                {
                    pieces.GetChild(i).gameObject.SetActive(true);
                    tr.GetComponent<Image>().DOFade(0, 0);
                    piecesOnBoard[i] = -1;
                    return;
                }
            }
            return;
        }


        // 判断当前位置能不能放置棋子（是否已经有棋子）
        for (int i = 0; i < piecesOnBoard.Count; i++)
        {
            // An occupied cell refuses the placement, and the current selection stays as it was.
            if (piecesOnBoard[i] == tr.GetSiblingIndex())
                return;
        }

        // 放置棋子的音效
        audioManager.GetInstance().PlaySoundEffect("music/放上棋子的音效");
        // 取消选择
        piecesOnBoard[selectedTransform.GetSiblingIndex()] = tr.GetSiblingIndex();
        // The piece's sibling index serves as the list index, so the order of the pieces children
        // must match the list order.
        selectedTransform.GetChild(0).gameObject.SetActive(false);
        selectedTransform.gameObject.SetActive(false);

        // The sprite must be copied before selectedTransform is cleared further down.
        tr.GetComponent<Image>().sprite = selectedTransform.GetChild(0).GetComponent<Image>().sprite;

        // An instant fade to full alpha undoes the zero alpha set when a piece was taken off this
        // cell.
        tr.GetComponent<Image>().DOFade(1, 0);
        selectedTransform = null;
        // 检查答案
        Check();
    }

    void Check()
    {
        // Each answer is also accepted with entries 3 and 4 swapped, for example {0,1,2,3,4} or
        // {0,1,2,4,3}; the swap needs at least five entries.
        List<int> a = piecesOnBoardAnswer.ToList();
        // 如果是顺数答案
        int temp = a[3];
        a[3] = a[4];
        a[4] = temp;
        // 和当前的棋子位置做比较
        if (a.SequenceEqual(piecesOnBoard) ||piecesOnBoardAnswer.SequenceEqual(piecesOnBoard) )
        {
            // The object is activated first, because ExecuteEvents only reaches handlers on
            // active, enabled components.
            click.SetActive(true);
            var events = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(click, events, ExecuteEvents.pointerClickHandler);
            return;
        }
        // 如果是逆序答案
        a = piecesOnBoardAnswer1.ToList();
        // Uses the same swap for the second answer array.
        temp = a[3];
        a[3] = a[4];
        a[4] = temp;
        // 和当前的棋子位置做比较
        if (a.SequenceEqual(piecesOnBoard) ||piecesOnBoardAnswer1.SequenceEqual(piecesOnBoard) )
        {
            click.SetActive(true);
            var events = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(click, events, ExecuteEvents.pointerClickHandler);
            return;
        }
    }
}
