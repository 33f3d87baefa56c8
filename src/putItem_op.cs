/*
 * Lets the player put the selected inventory item onto a slot. A click on the "click" child
 * accepts only items named in useItems, shows the matching child of itemRoot, consumes or
 * deselects the item and saves the put state. Start restores saved puts. Once every child of
 * itemRoot is active, onOpen runs, either at once or after a delay when animPut is set, and isOver
 * then blocks further clicks.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 通用打开指定物品按钮
/// </summary>
public class putItem_op : baseGuizi
{
    public delegate void EventHandler();

    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;
    Transform click_btn;
    Transform itemRoot;
    [Header("使用道具的名字")]
    public string[] useItems;
    ArrayList useList = new ArrayList();
    [Header("使用道具后不销毁道具")]
    public bool 不销毁道具;
    bool isOver;//是否已经打开出口
    public bool putFlyAnim;//放到物体上有飞翔的动画，比如放钥匙，放雷神
    public bool animPut;//是否播放动画，比如放把吉他，吉他渐渐的放上去
    public GameObject noNothingToPutOBJ;

    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;

    /// <summary>
    /// True makes Start add a Button to the click child if it has none and register Click with the
    /// "ButtononClick" option.
    /// </summary>
    public bool IsButtonClick;
    private void Start()
    {
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");
        if (IsButtonClick)
        {
            if (click_btn.GetComponent<Button>() == null)
            {
                click_btn.gameObject.AddComponent<Button>();
            }
            NewEventInterface.AddOnEvent(click_btn, Click, "ButtononClick");
        }
        else
        {
            NewEventInterface.AddOnEvent(click_btn, Click);
        }

        for (int i = 0; i < useItems.Length; i++)
        {
            useList.Add(useItems[i]);
            // Items put in an earlier session are shown again here, but checkIsOk is not run at
            // start.
            string key = GetPutItemSaveKey(useItems[i]);
            if (useItems[i] != "" && SQLManager.GetInstance().GetPutItemState(key, LevelInGame, sceneInGame))
            {
                itemRoot.Find(useItems[i]).gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Appends putItem_itemKey to the item name, or saveOpenInfoKey when putItem_itemKey is empty.
    /// Example: item "key" with putItem_itemKey "box" gives "keybox".
    /// </summary>
    string GetPutItemSaveKey(string key)
    {

        string keyItem = key;
        if (putItem_itemKey == "")
        {
            if (saveOpenInfoKey != "")
            {
                keyItem += saveOpenInfoKey;
            }
        }
        else
        {
            keyItem += putItem_itemKey;
        }
        return keyItem;

    }
    void Click(Transform tr)
    {
        if (isOver)
            return;
        if (tr == click_btn)
        {
            GameObject useOBJ = gameSceneManager.instance.GetSelectOBJ();
            if (useOBJ != null && useList.Contains(useOBJ.name))
            {
                // When the operation is not allowed, cantOPEvent fires and the item stays selected
                // and unused.
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                string keyItem = GetPutItemSaveKey(useOBJ.name);
                if (SQLManager.GetInstance().GetPutItemState(keyItem, LevelInGame, sceneInGame))//已经放过同样的物体，就不进行操作
                    return;
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                if (putFlyAnim)
                {
                    // A clone of the item's "daoju" child moves under uiManager's root, keeping
                    // its world position, and flies to the slot in 0.5 s; op11 reveals the slot
                    // item after the same 0.5 s.
                    Transform trr = useOBJ.transform.Find("daoju");
                    Transform ItemClone = Instantiate(trr, trr.position, trr.rotation, trr.parent);//克隆替换图片飞的效果
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    timerManager.GetInstance().addTimer(0.5f, op11, itemRoot.Find(useOBJ.name));
                    ItemClone.DOMove(click_btn.position, 0.5f).OnKill(() =>
                    {
                        DestroyObject(ItemClone.gameObject);
                    });
                }
                else
                {
                    itemRoot.Find(useOBJ.name).gameObject.SetActive(true);
                    if (animPut&&itemRoot.Find(useOBJ.name).GetComponent<Image>()!=null)
                    {
                        // Zero-duration tweens set the start state to transparent and scale 0
                        // before the 0.3 s grow and fade-in.
                        itemRoot.Find(useOBJ.name).GetComponent<Image>().DOFade(0, 0);
                        itemRoot.Find(useOBJ.name).DOScale(0,0);
                        itemRoot.Find(useOBJ.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                        itemRoot.Find(useOBJ.name).GetComponent<Image>().DOFade(1, 0.3f);
                    }
                }

                // On the fly path this completion test runs in op11, because the slot child only
                // becomes active there.
                if (!putFlyAnim && checkIsOk())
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
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(useOBJ.name, true);
                }
                else 
                {
                    gameSceneManager.instance.ClearselectItem();
                }
                // The state is saved at once, on the fly path even before op11 has shown the slot
                // item.
                SQLManager.GetInstance().ChangePutItemState(keyItem, LevelInGame, sceneInGame, true);
            }
            else
            {
                if (noNothingToPutOBJ != null)
                {
                    noNothingToPutOBJ.gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Timer callback for the fly path, where tr1 is the itemRoot child passed to addTimer; it
    /// repeats the direct path's reveal and completion steps, waiting 0.3 s rather than 0.5 s
    /// before over.
    /// </summary>
    void op11(int id, object tr1)
    {
        Transform use = (Transform)tr1;
        use.gameObject.SetActive(true);
        if (animPut && use.GetComponent<Image>() != null)
        {
            use.GetComponent<Image>().DOFade(0, 0);
            use.DOScale(0, 0);
            use.DOScale(1, 0.3f).SetEase(Ease.OutBack);
            use.GetComponent<Image>().DOFade(1, 0.3f);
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
    /// True only when every child of itemRoot is itself active, so each child counts as a required
    /// item; an itemRoot with no children passes.
    /// </summary>
    bool checkIsOk()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (!itemRoot.GetChild(i).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }
}
