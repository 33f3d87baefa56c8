/*
 * Lets the player use coloured items from the scene selection on a click target, in the order
 * given by Answerstr. A valid click grants "g1_s11_knnp" and sends a clone of the item's daoju
 * child flying to the target. When the tween ends, the item is used up and a copy fades into
 * itemC. Each item name maps to a digit through GetIndex, and check compares that digit with the
 * answer sequence; a wrong item resets progress. A full match locks the puzzle and calls onOpen
 * through a timer.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class click_by_one_by_youhua : baseGuizi
{
    public string Answerstr;
    string nextNumb;
    int index;
    string[] answers;
    bool isOver;
    // Start is called before the first frame update
    Transform click_btn;
    Transform itemRoot;
    Transform itemShowRoot;
    Transform itemC;
    [Header("使用道具的名字")]
    public string[] useItems;
    /// <summary>
    /// Debounce flag: false from one click until its timer fires.
    /// </summary>
    bool canUse = true;
    /// <summary>
    /// Holds the names from useItems so that Contains can filter the selected object.
    /// </summary>
    private ArrayList useList = new ArrayList();
    void Start()
    {
        if (Answerstr != "")
        {
            answers = Answerstr.Split(',');
            index = 0;
        }
        click_btn = transform.Find("click");
        itemRoot = transform.Find("itemRoot");
        itemC = transform.Find("itemC");
        // itemC falls back to this transform when no child has that name.
        if (itemC == null)
            itemC = transform;
        itemShowRoot = transform.Find("itemShowRoot");
        NewEventInterface.AddOnEvent(click_btn, Click);

        for (int i = 0; i < useItems.Length; i++)
        {
            useList.Add(useItems[i]);
        }
    }

    /// <summary>
    /// Maps the five item names to the digits "1" to "5"; any other name gives an empty string,
    /// which int.Parse in check cannot parse, so useItems should only list these five.
    /// </summary>
    string GetIndex(string itemName)
    {
        switch (itemName)
        {
            case "g1_s11_knp_baise":
                return "1";
            case "g1_s11_knp_chengse":
                return "2";
            case "g1_s11_knp_hongse":
                return "3";
            case "g1_s11_knp_huangse":
                return "4";
            case "g1_s11_knp_lvse":
                return "5";
        }
        return "";
    }

    public void Click(Transform tr)
    {
        if (isOver)
            return;
        if (!canUse)
            return;
        // Every click starts the timer first, so even a click with no valid item blocks further
        // clicks until it fires.
        canUse = false;
        timerManager.GetInstance().addTimer(2f, delegate (int timerID, object userData) 
        {
            canUse = true;
        });
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go != null&&useList.Contains(go.name))
        {
            string itemName =go.name;
            // The item is granted at once, before the tween starts.
            gameSceneManager.instance.getItem(null, "g1_s11_knnp", 1);

            #region 移动道具
            Transform daoju = go.transform.Find("daoju");
            Transform ItemClone = Instantiate(daoju, daoju.position, daoju.rotation, daoju.parent);
            // Reparents the clone under uiManager while keeping its world position, so the tween
            // starts where the item was.
            ItemClone.SetParent(uiManager.instance.transform,true);

            // DOTween kills a tween when it completes by default, so the item is used, the clone
            // destroyed and show1 called only after the 0.5 second move.
            ItemClone.DOMove(click_btn.position, 0.5f).OnKill(() =>
            {
                gameSceneManager.instance.useItem(go.name,true);
                DestroyObject(ItemClone.gameObject);
                show1(itemName);
            });
            #endregion

            // check runs at once, without waiting for the tween, so progress and the open timer do
            // not depend on the animation.
            if (check(GetIndex(itemName)))
                return;
            index = 0;
        }
    }

    void show1(string itemName)
    {
        #region 道具到道具柱
        // Clones the same-named children of itemShowRoot and itemRoot into itemC at their template
        // positions. The itemRoot copy fades in over one second while the itemShowRoot copy fades
        // out and is destroyed; every use leaves one more copy behind.
        Transform showItem = itemShowRoot.Find(itemName);
        Transform rootItem = itemRoot.Find(itemName);
        //隐藏后的道具
        Transform daoju1= Instantiate(showItem, transform.position, transform.rotation, transform);
        Transform daoju = Instantiate(rootItem, transform.position, transform.rotation, transform);
        // With worldPositionStays false, local values are kept, and the template positions are
        // then set on the lines below.
        daoju.SetParent(itemC, false);
        daoju1.SetParent(itemC, false);

        daoju.localPosition = rootItem.localPosition;
        daoju1.localPosition = showItem.localPosition;

        daoju1.gameObject.SetActive(true);
        daoju.gameObject.SetActive(true);


        Image endShow = daoju1.GetComponent<Image>();
        Image oldShow = daoju.GetComponent<Image>();

        // A zero-duration fade sets alpha to 0 at once, so the one-second fade to 1 starts from
        // invisible.
        oldShow.DOFade(0, 0);
        oldShow.DOFade(1, 1);

        endShow.DOFade(0, 1).OnKill(() =>
        {
            Destroy(daoju1.gameObject);
        });
        #endregion
    }

    bool check(string numb)
    {
        // With Answerstr "3,1,5", the items must come in the order hongse, baise, lvse.
        if (int.Parse(answers[index]) == int.Parse(numb))
        {
            if (index == answers.Length - 1)
            {
                print(11);
                Debug.Log(GetCanOp());
                if (GetCanOp())
                {
                    timerManager.GetInstance().addTimer(1f, delegate (int timerID, object userData)
                    {
                        onOpen();
                    });
                    // isOver is set at once, so clicks are already blocked while the onOpen timer
                    // is still pending.
                    isOver = true;
                }

                return false;
            }
            index++;
            return true;
        }
        return false;
    }
}
