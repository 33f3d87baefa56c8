/*
 * Runs a row of item slots: button btn/N maps to slot N under itemRoot. A click either takes back
 * the item shown in that slot or places the selected inventory item there when its name is in
 * useItems. The slot layout is saved through SQLManager under saveCanGetPutOpIndex as a comma list
 * with "null" for empty slots; Start loads it, with defValue as the fallback, and checkIsOk
 * rewrites it after each change. A placement that makes the saved string equal useItems opens the
 * puzzle, and isOver then blocks further clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//放置道具
public class putItem_op_canGet : baseGuizi
{

    /// <summary>
    /// Only the first itemCount are looked up in Start; the rest stay null.
    /// </summary>
    Transform click_btn1;
    Transform click_btn2;
    Transform click_btn3;
    Transform click_btn4;
    Transform click_btn5;
    Transform itemRoot;
    /// <summary>
    /// Also the target: checkIsOk succeeds only when the layout string equals it, so it needs one
    /// entry per slot, e.g. "a,b" for two filled slots.
    /// </summary>
    [Tooltip("使用道具的名字")]public string useItems;
    [Header("如果有默认值就填写，格式(那一个空位有道具就写道具名字，没有用null来补)item1Name,null,null,item2Name,null")]
    public string defValue;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver;
    /// <summary>
    /// When true, a placed item with an Image pops in with a 0.3 s scale and fade, and a win goes
    /// through over().
    /// </summary>
    public bool animPut=false;

    public string saveCanGetPutOpIndex;
    /// <summary>
    /// Number of buttons wired in Start, 1 to 5; other values wire none.
    /// </summary>
    public int itemCount;
    public delegate void EventHandler();
    /// <summary>
    /// Raised when an allowed item would be placed but GetCanOp refuses.
    /// </summary>
    public event EventHandler cantOPEvent;
    /// <summary>
    /// Raised when an empty slot is clicked without a selected item named in useItems.
    /// </summary>
    public event EventHandler clickEvent;
    /// <summary>
    /// Activated after every click that maps to a button, whatever useItem did.
    /// </summary>
    public GameObject checkObj;
    /// <summary>
    /// Set by useItem and cleared by a 0.3 s timer, so clicks inside that window are ignored.
    /// </summary>
    bool isCanNotOP;


    // Start is called before the first frame update
    void Start()
    {
        setLevelInGame();

        itemRoot = transform.Find("itemRoot");
        // Example: with three slots, "a,null,null" shows slot 1 and its child named a.
        string str=SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex, LevelInGame, sceneInGame,defValue);
        print(str);
        string[] strs = str.Split(',');
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            // A saved layout whose entry count differs from the child count is ignored, leaving
            // all slots as in the scene; so is "-1", nothing saved and no default.
            if (strs.Length==itemRoot.childCount&&strs[i] != "null"&&str != "-1")
            {
                itemRoot.GetChild(i).gameObject.SetActive(true);
                // Each slot needs a child named like the stored item.
                itemRoot.GetChild(i).Find(strs[i]).gameObject.SetActive(true);
            }
        }
        
        string[] _itemNames = useItems.Split(',');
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
        }
        
    }

    void Click(Transform tr)
    {
        if (isOver)
            return;
        // val stays 0 for a transform that matches no button; unwired button fields are null and
        // never match a clicked transform.
        int val = 0;
        if (tr == click_btn1)
        {
            val = 1;
        }else if (tr == click_btn2)
        {
            val = 2;
        }
        else if (tr == click_btn3)
        {
            val = 3;
        }
        else if (tr == click_btn4)
        {
            val = 4;
        }
        else if (tr == click_btn5)
        {
            val = 5;
        }

        if (val!=0)
        {
            useItem(val);
            checkObj.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the first active child, so the slot's layout entry names that one item.
    /// </summary>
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
        timerManager.GetInstance().addTimer(0.3f, (int timerID, object userData) => { isCanNotOP = false; });
        // Slot children of itemRoot must be named 1 to 5 to match the buttons.
        Transform slot = itemRoot.Find(itemRootIndex + "");
        // An active slot holds an item: the click hands it to the player and empties the slot.
        if (slot.gameObject.activeSelf)
        {
            Transform placed = GetPlacedItem(slot);
            if (placed==null)
            {
                print("拾取道具为空！！！");
                return;
            }
            gameSceneManager.instance.getItem(placed, placed.name,1);
            placed.gameObject.SetActive(false);
            slot.gameObject.SetActive(false);

            // Saves the emptied layout; the result is ignored, so taking an item back never opens
            // the puzzle.
            checkIsOk();

            return;
        }
        else
        {
            GameObject seleOBJ=gameSceneManager.instance.GetSelectOBJ();

            // The selected name must be one of the names in the useItems comma list.
            if (seleOBJ!=null&&System.Array.IndexOf(useItems.Split(','), seleOBJ.name) >= 0)
            {
                if (!GetCanOp())
                {
                    if (cantOPEvent!=null)
                    {
                        cantOPEvent();
                    }
                    return;
                }

                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                // The slot needs a child named exactly like the selected item or itemTr is null.
                Transform itemTr = itemRoot.Find(itemRootIndex + "/" + seleOBJ.name);
                slot.gameObject.SetActive(true);
                itemTr.gameObject.SetActive(true);

                if (animPut && itemTr.GetComponent<Image>() != null)
                {
                    // Zero-duration tweens set alpha and scale to 0 so the 0.3 s tweens animate
                    // from nothing.
                    itemTr.GetComponent<Image>().DOFade(0, 0);
                    itemTr.DOScale(0, 0);
                    itemTr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
                    itemTr.GetComponent<Image>().DOFade(1, 0.3f);

                }

                // checkIsOk saves the new layout before comparing, so a placement persists even
                // when it is not the answer.
                if (checkIsOk())
                {
                    if (animPut)
                    {
                        over();
                    }
                    else
                    {
                        onOpen();
                        isOver = true;
                    }

                }

                // The inventory item is used up unless 不销毁道具 is set, on the winning placement too.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(seleOBJ.name, true);
                }
            }
            else
            {
                if (clickEvent!=null)
                {
                    clickEvent();

                }
            }
        }
    }
    void over()
    {
        onOpen();
        isOver = true;
    }

    bool checkIsOk()
    {
        // Builds one entry per slot in child order, the active item's name or "null"; three slots
        // with only the second holding key give "null,key,null".
        string str = "";
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (itemRoot.GetChild(i).gameObject.activeSelf == false)
            {
                if (str == "")
                {
                    str = "null";
                }
                else
                {
                    str += ",null";
                }
            }
            else
            {
                if (str == "")
                {
                    // An active slot with no active item child makes GetPlacedItem null and this
                    // throws.
                    str = GetPlacedItem(itemRoot.GetChild(i)).name;
                }
                else
                {
                    str = str + "," + GetPlacedItem(itemRoot.GetChild(i)).name;
                }
             }
            }

        print(str+"------");
        setLevelInGame();
        SQLManager.GetInstance().ChangePutItemState_canGet(saveCanGetPutOpIndex, LevelInGame, sceneInGame, str);


        // Exact string match, so order, spacing and "null" entries all count.
        if (str != useItems)
            return false;
        return true;
    }


  
}
