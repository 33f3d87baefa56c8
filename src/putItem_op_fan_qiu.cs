/*
 * Handles a click spot that accepts one of several listed items from the current selection, opens
 * it and saves the put state through SQLManager. Start finds the "click" child, registers Click on
 * it and copies useItems into useList. Click checks the selection and GetCanOp and builds the save
 * key. It then calls onOpen when a flying clone's tween ends, after a 0.5 second timer through
 * over, or at once. No target is assigned per item, so onOpen runs with the state already
 * configured on baseGuizi. The item is then consumed unless 不销毁道具 is set, and the put is recorded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using System;

public class putItem_op_fan_qiu : baseGuizi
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
    /// Appends putItem_itemKey when it is not "", otherwise saveOpenInfoKey when that is not "".
    /// For example, "ball" with saveOpenInfoKey "S" and no putItem_itemKey gives "ballS".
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
        // Set by over or by the immediate branch; once it is true every click is ignored.
        if (isOver)
        {
            return;
        }
        if (tr == this.click_btn)
        {
            GameObject obj = gameSceneManager.instance.GetSelectOBJ();
            // Needs a selection whose name is in useItems; otherwise the else branch fires
            // clickEvent.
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
                // Taken from the selected name before the item is consumed and passed to
                // ChangePutItemState below.
                string key = GetPutItemSaveKey(obj.name);
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                if (putFlyAnim)
                {
                    Transform tmp = obj.transform.Find("daoju");
                    Transform ItemClone = Instantiate(tmp, tmp.position, tmp.rotation, tmp.parent);
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    // onOpen runs in OnKill when the half-second move to the click spot completes
                    // or is killed, then the clone is destroyed.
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
                            // Opening waits 0.5 seconds, and isOver stays false until over runs.
                            timerManager.GetInstance().addTimer(0.5f, over);
                        }
                        else
                        {
                            onOpen();
                            isOver = true;
                        }
                    }

                }
                // Runs in the same call whichever open path was taken, so a delayed onOpen happens
                // after the item is consumed.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(obj.name, true);
                }
                // Records the put with LevelInGame and sceneInGame, in the same call as the click.
                SQLManager.GetInstance().ChangePutItemState(key, LevelInGame, sceneInGame, true);
            }
            else
            {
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
    /// Timer callback; its arguments are ignored. It opens, then marks the spot done.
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
