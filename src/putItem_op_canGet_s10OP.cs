/*
 * Runs a slot puzzle whose slots come from itemRoots and whose buttons come from click_btn. Each
 * button is registered with its 0-based index as the event argument, so Click selects
 * itemRoots[index] directly. Start restores slot contents from the comma list stored under
 * saveCanGetPutOpIndex, with defValue passed as the default. Clicking a filled slot returns its
 * item, and clicking an empty one with a listed item selected places it. Every change rewrites the
 * stored list, and once the list equals useItems, onOpen runs if GetCanOp allows and isOver blocks
 * further clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class putItem_op_canGet_s10OP : baseGuizi
{
    public Transform[] itemRoots;
    public Transform[] click_btn;
    public Transform[] mask;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Header("如果有默认值就填写，格式(那一个空位有道具就些道具名字，没有用null来补)item1Name,null,null,item2Name,null")]
    public string defValue;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver;
    public bool animPut;
    public string saveCanGetPutOpIndex;

    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;
    public delegate void EventHandler();

    int itemCount;

    bool isCanNotOP;

    void Start()
    {
        setLevelInGame();

        string getFromDB = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex, LevelInGame, sceneInGame, defValue);
        print(getFromDB);
        string[] getInfos = getFromDB.Split(',');

        for (int i = 0; i < itemRoots.Length; i++)
        {
            // The restore applies only when the saved list has one entry per itemRoots slot. For
            // example, "null,itemA" for two slots activates slot 2 and its child itemA.
            if (getInfos.Length == itemRoots.Length)
            {
                if (getInfos[i] != "null")
                {
                    itemRoots[i].gameObject.SetActive(true);
                    itemRoots[i].Find(getInfos[i]).gameObject.SetActive(true);
                }
            }
        }

        string[] str = useItems.Split(',');
        // itemCount follows the click_btn length, not the number of names in useItems.
        itemCount = click_btn.Length;

        for (int i = 0; i < click_btn.Length; i++)
        {
            NewEventInterface.AddOnEvent(click_btn[i],Click,i);
        }
        for (int i = 0; i < mask.Length; i++)
        {
            // Mask objects are registered with Click1, whose body is empty.
            NewEventInterface.AddOnEvent(mask[i], Click1);
        }

    }

    private void Click1(Transform tr)
    {
    }

    private void Click(Transform tr, object[] agrs)
    {

        if (isOver)
        {
            return;
        }
        // The index registered in Start is 0-based and indexes itemRoots directly.
        int btnIndex = (int)agrs[0];
        useItem(btnIndex);
    }

    Transform GetPlacedItem(Transform tr)
    {
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).gameObject.activeSelf)
            {
                return tr.GetChild(i);
            }
        }
        return null;
    }

    void useItem(int itemRootIndex)
    {

        if (isCanNotOP)
        {
            return;
        }
        // Blocks further slot clicks for 0.3 s.
        isCanNotOP = true;
        timerManager.GetInstance().addTimer(0.3f, (int timerID, object userData) =>
        {
            isCanNotOP = false;
        });
        Transform slot = itemRoots[itemRootIndex];
        if (slot.gameObject.activeSelf)
        {
            Transform placed = GetPlacedItem(slot);

            if (placed == null)
            {
                print("拾取道具为空！！！");
                return;
            }
            gameSceneManager.instance.getItem(placed, placed.name, 1);
            placed.gameObject.SetActive(false);
            slot.gameObject.SetActive(false);
            // Persists the emptied slot; the return value is not used.
            checkIsOk();
        }
        else
        {
            GameObject ob = gameSceneManager.instance.GetSelectOBJ();

            // The selected item must be one of the names in the comma list, not just part of one.
            if (ob != null && System.Array.IndexOf(useItems.Split(','), ob.name) >= 0)
            {
                // Placing is not gated by GetCanOp here; only the completion step is.
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

                // The slot must have a child with the item's exact name.
                Transform itemTr = itemRoots[itemRootIndex].Find(ob.name);
                slot.gameObject.SetActive(true);
                itemTr.gameObject.SetActive(true);

                if (animPut)
                {
                    if (itemTr.GetComponent<Image>() != null)
                    {
                        itemTr.GetComponent<Image>().DOFade(0, 0);
                        itemTr.DOScale(0, 0);
                        itemTr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
                        itemTr.GetComponent<Image>().DOFade(1, 0.3f);
                    }

                }

                // Completion needs GetCanOp on both paths; if it is false, the items stay placed
                // and isOver stays false, so later clicks still run.
                if (checkIsOk())
                {
                    if (animPut)
                    {
                        timerManager.GetInstance().addTimer(0.3f, over);
                    }
                    else
                    {
                        if (GetCanOp())
                        {
                            onOpen();
                            isOver = true;

                        }
                    }
                }
                // useItem runs after the completion check, including for the finishing item.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(ob.name, true);
                }
            }
            else
            {
                if (clickEvent != null)
                {
                    clickEvent();
                }
            }
        }
    }


    void over(int ID, object obj)
    {
        if (GetCanOp())
        {
            onOpen();
            isOver = true;
        }
    }


    /// <summary>
    /// Serializes the slots in itemRoots order as "null" or the active child's name, saves that
    /// list, and returns true only for an exact string match with useItems, including order and
    /// null entries.
    /// </summary>
    private bool checkIsOk()
    {

        string str = "";

        for (int i = 0; i < itemRoots.Length; i++)
        {
            if (!itemRoots[i].gameObject.activeSelf)
            {
                if (str == "")
                {
                    str = "null";
                }
                else
                {
                    str = str + ",null";
                }
            }
            else
            {
                if (str == "")
                {
                    str = GetPlacedItem(itemRoots[i]).name;
                }
                else
                {
                    str = str + "," + GetPlacedItem(itemRoots[i]).name;
                }
            }
        }
        print(str + "------");
        setLevelInGame();
        SQLManager.GetInstance().ChangePutItemState_canGet(saveCanGetPutOpIndex, LevelInGame, sceneInGame, str);

        if (str != useItems)
        {
            return false;
        }
        return true;
    }

}
