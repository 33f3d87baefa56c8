/*
 * Runs a single-target put in which one click area ("click") accepts any item named in useItems,
 * shows the itemRoot child of that name and records a per-item flag in storage. Start rebuilds
 * which items are shown from those flags, and it sets isOver if any itemRoot child is active,
 * which blocks further puts. A put either flies a clone of the item's "daoju" child to the click
 * area and reveals the item after 0.5 s (putFlyAnim), or reveals it at once with an optional
 * pop-in (animPut). After that, onOpen is called directly or after a delay.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class putItem_op_event_s1_zz1 : baseGuizi
{
    private Transform click_btn;
    private Transform itemRoot;
    [Header("使用道具的名字")]
    public string[] useItems;
    [Header("使用道具后不销毁道具")]
    public bool 不销毁道具;
    private bool isOver;
    public bool putFlyAnim;
    public bool animPut;
    /// <summary>
    /// Copy of useItems, used for the membership test in Click.
    /// </summary>
    private ArrayList useList = new ArrayList();
    public GameObject noNothingToPutOBJ;
    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;
    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;
    public delegate void EventHandler();
    /// <summary>
    /// When set, the click area gets a Button if it lacks one and is registered with the
    /// "ButtononClick" argument.
    /// </summary>
    public bool IsButtonClick;

    void Start()
    {
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");
        if (IsButtonClick)
        {
            if (click_btn.GetComponent<Button>() == null)
            {
                click_btn.gameObject.AddComponent<Button>();
            }

            NewEventInterface.AddOnEvent(click_btn, Click,"ButtononClick");
        }
        else
        {
            NewEventInterface.AddOnEvent(click_btn, Click);

        }

        for (int i = 0; i < useItems.Length; i++)
        {
            useList.Add(useItems[i]);
            string saveKey = GetPutItemSaveKey(useItems[i]);
            // Empty names are skipped, and a name whose flag is set shows its itemRoot child.
            if (useItems[i] != "" && SQLManager.GetInstance().GetPutItemState(saveKey, LevelInGame, sceneInGame))
            {
                itemRoot.Find(useItems[i]).gameObject.SetActive(true);
            }
        }
        // Any active child, including one left active in the scene as authored, marks the put as
        // done.
        isPut();
    }

    /// <summary>
    /// Builds the storage key from the item name plus putItem_itemKey, or plus saveOpenInfoKey when
    /// putItem_itemKey is empty. For example, item "key" with putItem_itemKey "A" gives "keyA".
    /// </summary>
    string GetPutItemSaveKey(string key)
    {
        string saveKey = key;
        if (putItem_itemKey == "")
        {
            if (saveOpenInfoKey != "")
            {
                saveKey = saveKey + saveOpenInfoKey;
            }
        }
        else
        {
            saveKey = saveKey + putItem_itemKey;
        }
        return saveKey;
    }

    void isPut()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (itemRoot.GetChild(i).gameObject.activeSelf == true)
            {
                isOver = true;
            }
        }
    }

    private void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        if (tr == click_btn)
        {
            GameObject ob = gameSceneManager.instance.GetSelectOBJ();

            if (ob != null && useList.Contains(ob.name))
            {
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                string saveKey = GetPutItemSaveKey(ob.name);
                // An item already recorded under its key is not placed again.
                if (SQLManager.GetInstance().GetPutItemState(saveKey, LevelInGame, sceneInGame))
                {
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

                // Set before any animation, so clicks during the fly or the pop-in are ignored.
                isOver = true;

                if (putFlyAnim)
                {
                    Transform obj = ob.transform.Find("daoju");
                    // The clone starts at the item's own pose and is reparented to the UI root,
                    // keeping its world position; it is destroyed when its 0.5 s move ends.
                    Transform ItemClone = Instantiate(obj, obj.position, obj.rotation, obj.parent);
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    // The timer reveals the target child when the fly ends, passing it to op11 as
                    // userData.
                    timerManager.GetInstance().addTimer(0.5f, op11, itemRoot.Find(ob.name));
                    ItemClone.DOMove(click_btn.position, 0.5f).OnKill(
                        () =>
                        {
                            DestroyObject(ItemClone.gameObject);
                        }
                        );
                }
                else
                {
                    itemRoot.Find(ob.name).gameObject.SetActive(true);

                    if (animPut)
                    {
                        if (itemRoot.Find(ob.name).GetComponent<Image>() != null)
                        {
                            itemRoot.Find(ob.name).GetComponent<Image>().DOFade(0, 0);
                            itemRoot.Find(ob.name).DOScale(0, 0);
                            itemRoot.Find(ob.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                            itemRoot.Find(ob.name).GetComponent<Image>().DOFade(1, 0.3f);
                        }

                    }
                }

                // With putFlyAnim, the completion check happens in op11 instead.
                if (!putFlyAnim)
                {
                    if (checkIsOk())
                    {
                        if (animPut)
                        {
                            timerManager.GetInstance().addTimer(0.5f, over);
                        }
                        else
                        {
                            onOpen();
                            isOver = true;
                        }
                    }
                }

                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(ob.name, true);
                }

                // The flag is saved at click time, even while the fly animation is still running.
                SQLManager.GetInstance().ChangePutItemState(saveKey, LevelInGame, sceneInGame, true);
            }
            else
            {
                if (clickEvent != null)
                {
                    clickEvent();
                }

                // noNothingToPutOBJ is only shown here; this class never hides it.
                if (noNothingToPutOBJ != null)
                {
                    noNothingToPutOBJ.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Completes a fly put: it reveals the target, pops it in when animPut is set, then finishes
    /// like the non-fly path but with a 0.3 s delay instead of 0.5 s.
    /// </summary>
    void op11(int id, object tr1)
    {
        Transform tr = (Transform)tr1;
        tr.gameObject.SetActive(true);

        if (animPut)
        {
            if (tr.GetComponent<Image>() != null)
            {
                tr.GetComponent<Image>().DOFade(0, 0);
                tr.DOScale(0, 0);
                tr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
                tr.GetComponent<Image>().DOFade(1, 0.3f);
            }

        }

        if (checkIsOk())
        {
            if (animPut)
            {
                timerManager.GetInstance().addTimer(0.3f, over);
            }
            else
            {
                onOpen();
                isOver = true;
            }
        }
    }

    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }

    /// <summary>
    /// Always returns true, so every successful put finishes the puzzle.
    /// </summary>
    private bool checkIsOk()
    {

        return true;

    }
}
