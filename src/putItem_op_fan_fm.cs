/*
 * Handles a click spot that accepts one of several listed items from the current selection,
 * reveals the matching entry of showOBJs and records the use through SQLManager. Start finds the
 * "click" child, registers Click on it and copies useItems into useList. Click checks the
 * selection and GetCanOp, builds the save key and puts showOBJs[GetIndexShow(name)] into slot 0 of
 * 完成后要打开的物体列表. It then calls onOpen in one of three ways: when a flying clone's tween ends, after
 * a 0.5 second timer through over, or at once. The item is consumed unless 不销毁道具 is set, and the
 * put state is saved under the key.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using System;

public class putItem_op_fan_fm : baseGuizi
{
    Transform click_btn;
    /// <summary>
    /// 要使用的道具的资源名
    /// </summary>
    [Header("使用道具的名字")]
    public string[] useItems;
    [Header("使用道具后不销毁道具")]
    public bool 不销毁道具;
    ArrayList useList = new ArrayList();
    private bool isOver;
    /// <summary>
    /// 开启的时候是否有开启动画
    /// </summary>
    public bool putFlyAnim;
    /// <summary>
    /// Read only when putFlyAnim is false: true delays onOpen by 0.5 seconds through over, false
    /// opens at once.
    /// </summary>
    public bool animPut;
    public GameObject noNothingToPutOBJ;
    public delegate void EventHandler();
    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;
    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;
    public bool IsButtonClick;
    /// <summary>
    /// Indexed by GetIndexShow, so entries 0 to 3 must line up with s1_fmh1, s1_fmhei1, s1_fmhuang1
    /// and s1_fmq1 in that order.
    /// </summary>
    public GameObject[] showOBJs;


    // Use this for initialization
    void Start()
    {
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
            GetPutItemSaveKey(useItems[i]);
        }
    }
    /// <summary>
    /// Maps the four known item names to indices 0 to 3; any other name gives -1.
    /// </summary>
    int GetIndexShow(string itemName)
    {
        if(itemName== "s1_fmh1")
        {
            return 0;
        }
        else if (itemName == "s1_fmhei1")
        {
            return 1;
        }
        else if (itemName == "s1_fmhuang1")
        {
            return 2;
        }
        else if (itemName == "s1_fmq1")
        {
            return 3;
        }


        return -1;
    }
    /// <summary>
    /// Appends putItem_itemKey when it is not "", otherwise saveOpenInfoKey when that is not "".
    /// For example, "s1_fmq1" with putItem_itemKey "A" gives "s1_fmq1A".
    /// </summary>
    string GetPutItemSaveKey(string key)
    {
        string tmp = key;
        if (putItem_itemKey == "")
        {
            if (saveOpenInfoKey != "")
            {
                tmp += saveOpenInfoKey;
            }
        }
        else
        {
            tmp += putItem_itemKey;
        }
        return tmp;
    }

    void Click(Transform tr)
    {
        // isOver is set by over or by the immediate branch below; once it is true every click is
        // ignored.
        if (isOver)
        {
            return;
        }
        if (tr == this.click_btn)
        {
            GameObject obj = gameSceneManager.instance.GetSelectOBJ();
            if (obj != null && useList.Contains(obj.name))
            {
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                // Built from the selected name before the item is consumed. It is passed to
                // ChangePutItemState at the end.
                string key = GetPutItemSaveKey(obj.name);
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

                // Assigned before any onOpen path starts, including the deferred ones that call
                // onOpen later.
                this.完成后要打开的物体列表[0] = showOBJs[GetIndexShow(obj.name)];
                if (putFlyAnim)
                {
                    Transform tmp = obj.transform.Find("daoju");
                    Transform ItemClone = Instantiate(tmp, tmp.position, tmp.rotation, tmp.parent);
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    // onOpen runs inside OnKill, when the half-second move to the click spot
                    // completes or is killed, and the clone is destroyed right after.
                    ItemClone.DOMove(click_btn.position, 0.5f).OnKill(delegate
                    {
                        onOpen();
                        DestroyObject(ItemClone.gameObject);
                    });
                }
                if (!putFlyAnim)
                {
                    if (checkIsOk())
                    {
                        if (animPut)
                        {
                            // over runs 0.5 seconds later and sets isOver only then, so clicks
                            // within that window still reach this code.
                            timerManager.GetInstance().addTimer(0.5f, over);
                        }
                        else
                        {
                            onOpen();
                            isOver = true;
                        }
                    }

                }
                // Runs in the same call whichever open path was taken, so with a delayed open the
                // item is consumed before onOpen runs.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(obj.name, true);
                }
                // Saves the put under the key together with LevelInGame and sceneInGame. This also
                // happens in the same call, before any deferred onOpen.
                SQLManager.GetInstance().ChangePutItemState(key, LevelInGame, sceneInGame, true);
            }
            else
            {
                // Reached with no selection or an unlisted item; nothing is saved.
                if (clickEvent != null)
                {
                    clickEvent();
                }
                if (noNothingToPutOBJ != null)
                {
                    noNothingToPutOBJ.gameObject.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// Timer callback; both arguments are ignored. It opens first and then marks the spot done.
    /// </summary>
    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }

    bool checkIsOk()
    {
        return true;
    }
}
