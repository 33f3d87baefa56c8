/*
 * Pair-matching puzzle in which buttons with the same GameObject name form a pair. Each click
 * briefly reveals a button's child 0 and, about 2.2 seconds later, compares it with the last
 * unmatched pick. A match turns off raycasts on both buttons and shows their child 1. Once no
 * button takes raycasts, the puzzle opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
public class LianLianKan : baseGuizi {
    public Transform[] btns;
    Transform curBtn;
    public Transform border;
	// Use this for initialization
	void Start () {
		for(int i = 0;i<btns.Length;i++)
        {
           NewEventInterface.AddOnEvent(btns[i], Click);
        }
	}
    private void OnEnable()
    {
        // Resets every button to clickable and unmatched on each enable.
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].GetComponent<Image>().raycastTarget = true;
            btns[i].GetChild(1).gameObject.SetActive(false);
        }
        curBtn = null;
    }
    void Click(Transform go)
    {
       
        Debug.Log("go:  "+go.name);
        
        // The second tween keeps the scale at 1, so it only serves as a two-second delay before
        // the reveal is hidden and the pair check runs.
        go.GetChild(0).DOScale(1, 0.2f).OnComplete(()=> {
                go.GetChild(0).DOScale(1, 2f).OnComplete(() => {

                    go.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
                    // go != curBtn stops a button from matching itself when clicked twice. Because
                    // the check runs inside the delayed callback, it uses curBtn as it stands when
                    // the delay ends.
                    if (curBtn != null && go.name == curBtn.name && go!=curBtn)
                    {
                        go.GetComponent<Image>().raycastTarget = false;
                        curBtn.GetComponent<Image>().raycastTarget = false;
                        go.GetChild(1).gameObject.SetActive(true);
                        curBtn.GetChild(1).gameObject.SetActive(true);
                        Debug.Log("curBtn:  " + curBtn.name);

                    }
                    else
                    {
                        curBtn = go;
                    }
                    Check();
                });
        });
    }

    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// Matched buttons are the ones with raycastTarget off, so the puzzle counts as solved when
    /// none are left on.
    /// </summary>
    void Check()
    {
        bool allMatched = true;
        for (int i = 0; i < btns.Length; i++)
        {
            if(btns[i].GetComponent<Image>().raycastTarget)
            {
                allMatched = false;
            }
        }
        if(allMatched)
        {
            if (GetCanOp())
                onOpen();
        }
    }
}
