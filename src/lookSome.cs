/*
 * Runs a pairing puzzle in which each button in btns maps by index to an entry in shows. Clicking
 * two different buttons that share a name hides both as a matched pair. curBtn holds the first
 * pick between clicks, and the selection marker is the child named "sele" under the matching show.
 * Child 0 of each show is a preview that DOTween scales in and out. After every click, Check looks
 * for all buttons being hidden and then calls onOpen if GetCanOp allows. btns and shows must have
 * the same length and order.
 */
using System.Timers;

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class lookSome : baseGuizi
{
    public Transform[] btns;
    public Transform[] shows;
    public Transform border;

    private Transform curBtn;

    private void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], Click);
        }
    }

    /// <summary>
    /// Resets every pair to unsolved each time the object is enabled: previews are shrunk, child 1
    /// is hidden, all buttons are visible and no pick is held.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            shows[i].GetChild(0).localScale = Vector3.zero;
            shows[i].GetChild(1).gameObject.SetActive(false);
            btns[i].gameObject.SetActive(true);
            curBtn = null;
        }
    }

    /// <summary>
    /// Linear search by reference; it returns -1 when tr is not in trs.
    /// </summary>
    private int GetIndex(Transform tr,Transform[] trs)
    {
        for (int i = 0; i < trs.Length; i++)
        {
            if (trs[i] == tr)
            {
                return i;
            }
        }
        return -1;
    }

    void showSele()
    {
        if (curBtn == null)
        {
            return;
        }
        shows[GetIndex(curBtn,btns)].transform.Find("sele").gameObject.SetActive(true);

    }

    void heidSele(Transform tr)
    {
        shows[GetIndex(tr,btns)].Find("sele").gameObject.SetActive(false);
    }

    void Click(Transform go)
    {
        var show = shows[GetIndex(go, btns)];
        // Shrinks the clicked preview at once, before either branch decides how to show it.
        show.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        // A match needs the same name on a different Transform, so clicking the held button again
        // falls to the else branch and simply reselects it.
        if (curBtn != null && go.name == curBtn.name && go !=curBtn)
        {
            show.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
            shows[GetIndex(curBtn, btns)].GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
            Debug.Log("curBtn:  "+curBtn.name);
            go.gameObject.SetActive(false);
            curBtn.gameObject.SetActive(false);
            heidSele(curBtn);
            curBtn = null;
        }
        else
        {
            // Unselects the earlier pick by hiding its marker and scaling its preview to 0 over
            // 0.2 s, then shows the new pick.
            if (curBtn != null)
            {
                heidSele(curBtn);
                shows[GetIndex(curBtn, btns)].GetChild(0).DOScale(0, 0.2f);
            }
            curBtn = go;
            showSele();
            shows[GetIndex(curBtn, btns)].GetChild(0).DOScale(1, 0.2f);
        }
        Check();
    }

    void Update()
    {
        
    }

    private void Check()
    {
        bool isOK = true;
        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i].gameObject.activeSelf)
            {
                isOK = false;
            }
        }

        if (isOK)
        {
            if (GetCanOp())
            {
                onOpen();
            }
        }
    }
}
