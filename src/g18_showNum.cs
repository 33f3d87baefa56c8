/*
 * Slides each of four switches between two spots on tap, then the shows panel displays the
 * combination that is on. isOn holds each switch's state, and the 1-based numbers of the switches
 * that are on form a key in ascending order. The child of shows named by the key is shown if one
 * exists; otherwise each switch's single-number child is shown. Keys "12", "24", "124" and "1234"
 * also change the current page through GameManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class g18_showNum : baseGuizi
{
    public Transform[] btns;
    public Transform shows;
    bool[] isOn = new bool[4];
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
    }

    void click(Transform go, object[] obj)
    {
        int index = (int)obj[0];
        // Switches 0 and 2 move on Y and switches 1 and 3 move on X; isOn flips with each tap.
        switch (index)
        {
            case 0:
                if (isOn[index])
                {
                    go.DOLocalMoveY(239, 0.5f);
                    isOn[index] = false;
                }
                else
                {
                    go.DOLocalMoveY(124, 0.5f);
                    isOn[index] = true;
                }
                break;
            case 1:
                if (isOn[index])
                {
                    go.DOLocalMoveX(-55, 0.5f);
                    isOn[index] = false;
                }
                else
                {
                    go.DOLocalMoveX(60, 0.5f);
                    isOn[index] = true;
                }
                break;
            case 2:
                if (isOn[index])
                {
                    go.DOLocalMoveY(133, 0.5f);
                    isOn[index] = false;
                }
                else
                {
                    go.DOLocalMoveY(242, 0.5f);
                    isOn[index] = true;
                }
                break;
            case 3:
                if (isOn[index])
                {
                    go.DOLocalMoveX(72, 0.5f);
                    isOn[index] = false;
                }
                else
                {
                    go.DOLocalMoveX(-55, 0.5f);
                    isOn[index] = true;
                }
                break;
        }



        // Hides every child of shows first, so only the current combination stays visible.
        for (int i = 0; i < shows.childCount; i++)
        {
            shows.GetChild(i).gameObject.SetActive(false);
        }
        string str = "";
        // For example, switches 0 and 3 on give key "14"; if shows has no child "14", children "1"
        // and "4" are shown instead.
        for (int i = 0; i < isOn.Length; i++)
        {
            if (isOn[i])
            {
                str += (i + 1);
            }
        }
        Transform tr = shows.Find(str);


        // For example, switches 1 and 3 on give "24", which changes to page 7.
        switch (str)
        {
            case "12":
                GameManager.GetInstance().changeCurPage(4);
                break;
            case "24":
                GameManager.GetInstance().changeCurPage(7);
                break;
            case "124":
                GameManager.GetInstance().changeCurPage(6);
                break;
            case "1234":
                GameManager.GetInstance().changeCurPage(5);
                break;
        }

        if (tr == null)
        {
            for (int i = 0; i < isOn.Length; i++)
            {
                if (isOn[i])
                {
                    shows.Find((i + 1).ToString()).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            tr.gameObject.SetActive(true);
        }
    }
}
