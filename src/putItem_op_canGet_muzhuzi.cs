/*
 * Runs a slot puzzle whose slots are the children of itemRoot. Start reaches the slots by
 * position, and useItem finds them by the names "1" to "5"; each slot holds one child per
 * placeable item and has a matching showItems entry. Start restores slot contents from a comma
 * list stored under saveCanGetPutOpIndex, with defValue passed as the default, and wires as many
 * btn/N buttons as useItems has names. Clicking a filled slot gives its item back to the player,
 * and clicking an empty slot with a listed item selected places it. Every change rewrites the
 * stored list through checkIsOk, and when that list equals useItems exactly, onOpen runs and
 * isOver is set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class putItem_op_canGet_muzhuzi : baseGuizi
{
    private Transform click_btn1;
    private Transform click_btn2;
    private Transform click_btn3;
    private Transform click_btn4;
    private Transform click_btn5;
    private Transform itemRoot;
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
    /// <summary>
    /// Storage key for this puzzle's slot list; both the read in Start and the write in checkIsOk
    /// pass it along with LevelInGame and sceneInGame.
    /// </summary>
    public string saveCanGetPutOpIndex;

    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;
    public delegate void EventHandler();

    /// <summary>
    /// Number of names in useItems, which also decides how many btn/N buttons Start wires.
    /// </summary>
    int itemCount;

    /// <summary>
    /// Set for 0.3 s after each slot click, so repeated clicks are ignored until the timer clears
    /// it.
    /// </summary>
    bool isCanNotOP;
    public GameObject[] showItems;

    void Start()
    {
        setLevelInGame();
        itemRoot = transform.Find("itemRoot");

        string getFromDB = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex, LevelInGame, sceneInGame, defValue);
        print(getFromDB);
        string[] getInfos = getFromDB.Split(',');

        for (int i = 0; i < itemRoot.childCount; i++)
        {
            // Saved state is applied only when it has one entry per slot; a mismatched count
            // leaves all slots as authored. For example, "null,itemA,null" with three slots
            // enables slot 2, its child itemA and showItems[1].
            if (getInfos.Length == itemRoot.childCount)
            {
                if (getInfos[i] != "null")
                {
                    itemRoot.GetChild(i).gameObject.SetActive(true);
                    itemRoot.GetChild(i).Find(getInfos[i]).gameObject.SetActive(true);
                    showItems[i].gameObject.SetActive(true);
                }
            }
        }

        string[] str = useItems.Split(',');
        itemCount = str.Length;

        // Only counts 1 to 5 wire buttons; any other count leaves every click_btn field null, so
        // no click maps to a slot.
        switch (itemCount)
        {
            case 1:
                click_btn1 = transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click);

                break;
            case 2:
                click_btn1 = transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click);

                click_btn2 = transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click);

                break;
            case 3:
                click_btn1 = transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click);
                click_btn2 = transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click);
                click_btn3 = transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click);
                break;
            case 4:
                click_btn1 = transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click);
                click_btn2 = transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click);
                click_btn3 = transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click);
                click_btn4 = transform.Find("btn/4");
                NewEventInterface.AddOnEvent(click_btn4, Click);
                break;
            case 5:
                click_btn1 = transform.Find("btn/1");
                NewEventInterface.AddOnEvent(click_btn1, Click);
                click_btn2 = transform.Find("btn/2");
                NewEventInterface.AddOnEvent(click_btn2, Click);
                click_btn3 = transform.Find("btn/3");
                NewEventInterface.AddOnEvent(click_btn3, Click);
                click_btn4 = transform.Find("btn/4");
                NewEventInterface.AddOnEvent(click_btn4, Click);
                click_btn5 = transform.Find("btn/5");
                NewEventInterface.AddOnEvent(click_btn5, Click);
                break;
            default:
                break;
        }
    }

    private void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        // Stays 0 for a Transform that matches no wired button, which skips useItem.
        int btnIndex = 0;
        if (tr == click_btn1)
        {
            btnIndex = 1;
        }
        else if (tr == click_btn2)
        {
            btnIndex = 2;
        }
        else if (tr == click_btn3)
        {
            btnIndex = 3;
        }
        else if (tr == click_btn4)
        {
            btnIndex = 4;
        }
        else if (tr == click_btn5)
        {
            btnIndex = 5;
        }

        if (btnIndex != 0)
        {
            useItem(btnIndex);
        }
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
        isCanNotOP = true;
        timerManager.GetInstance().addTimer(0.3f, (int timerID, object userData) =>
        {
            isCanNotOP = false;
        });
        // Slots are looked up by name, so slot children must be named by their 1-based index.
        Transform slot = itemRoot.Find(itemRootIndex.ToString());
        // An active slot holds an item: clicking hands it to the player via getItem and empties
        // the slot.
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
            // showItems is 0-based while slot names are 1-based, hence the minus one.
            showItems[itemRootIndex - 1].gameObject.SetActive(false);
            // The return value is not used here; the call persists the emptied slot.
            checkIsOk();
        }
        else
        {
            GameObject ob = gameSceneManager.instance.GetSelectOBJ();

            // The selected item must be one of the names in the comma list, not just part of one.
            if (ob != null && System.Array.IndexOf(useItems.Split(','), ob.name) >= 0)
            {
                // A listed item with GetCanOp false fires cantOPEvent and places nothing.
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

                // The slot must have a child named exactly like the selected item.
                Transform itemTr = itemRoot.Find(itemRootIndex + "/" + ob.name);
                slot.gameObject.SetActive(true);
                itemTr.gameObject.SetActive(true);
                showItems[itemRootIndex - 1].gameObject.SetActive(true);


                // Pops the item in: it is set transparent and at zero scale instantly, then scales
                // up with OutBack and fades in over 0.3 s.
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

                // With animPut, finishing is delayed 0.3 s through over so the pop-in animation
                // can play first.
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

                // This runs after the completion check, so the last item is passed to useItem even
                // when the puzzle finishes.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(ob.name, true);
                }
            }
            else
            {
                // With no selected item, or one not named in useItems, only clickEvent fires.
                if (clickEvent != null)
                {
                    clickEvent();
                }
            }
        }
    }


    void over(int ID, object obj)
    {

        onOpen();
        isOver = true;
    }


    /// <summary>
    /// Builds the slot list in child order, writing "null" for an empty slot and the active child's
    /// name otherwise. It saves that list and compares it with useItems as one string. For example,
    /// useItems "a,b" with slot 1 holding a and slot 2 empty gives "a,null", so the result is
    /// false, and "b,a" fails too because order counts.
    /// </summary>
    private bool checkIsOk()
    {

        string str = "";

        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (!itemRoot.GetChild(i).gameObject.activeSelf)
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
                    str = GetPlacedItem(itemRoot.GetChild(i)).name;
                }
                else
                {
                    str = str + "," + GetPlacedItem(itemRoot.GetChild(i)).name;
                }
            }
        }
        print(str + "------");
        // The level is refreshed just before saving so the write goes to the current level.
        setLevelInGame();
        SQLManager.GetInstance().ChangePutItemState_canGet(saveCanGetPutOpIndex, LevelInGame, sceneInGame, str);

        if (str != useItems)
        {
            return false;
        }
        return true;
    }

}
