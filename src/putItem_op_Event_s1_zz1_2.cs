/*
 * Handles a click spot that accepts one of several listed items from the player's current
 * selection and then reveals an object chosen by which item was used. Start finds the child named
 * "click", registers Click on it and copies useItems into useList for the membership test. Click
 * reads the selected object from gameSceneManager and checks GetCanOp. It then sets slot 0 of
 * 完成后要打开的物体列表 to one of item1 to item4 by the item's name and calls onOpen, either at once or
 * after a half-second timer while a clone of the item flies to the spot. The slot is set before
 * onOpen is called or scheduled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using System;

public class putItem_op_Event_s1_zz1_2 : baseGuizi
{
    /// <summary>
    /// The prefab must contain a child named "click": Transform.Find returns null otherwise, and
    /// Start uses the result straight away.
    /// </summary>
    Transform click_btn;
    /// <summary>
    /// 要使用的道具的资源名
    /// </summary>
    [Header("使用道具的名字")]
    public string[] useItems;
    [Header("使用道具后不销毁道具")]
    public bool 不销毁道具;
    /// <summary>
    /// Filled from useItems in Start. ArrayList.Contains compares the selected object's name by
    /// string equality, so names must match exactly.
    /// </summary>
    ArrayList useList = new ArrayList();
    /// <summary>
    /// Only ever set to true in this class, so once an item is accepted every later click is
    /// ignored.
    /// </summary>
    private bool isOver;
    /// <summary>
    /// 开启的时候是否有开启动画
    /// </summary>
    public bool putFlyAnim;
    public GameObject noNothingToPutOBJ;
    public delegate void EventHandler();
    /// <summary>
    /// cantOPEvent fires when a listed item is selected but GetCanOp refuses. clickEvent fires when
    /// nothing, or an unlisted item, is selected.
    /// </summary>
    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;
    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;
    public bool IsButtonClick;

    /// <summary>
    /// Candidates for slot 0 of 完成后要打开的物体列表, picked in Click by item name; for example,
    /// g2_s10_FullCan and g2_s10_HalfCan both pick item3.
    /// </summary>
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public GameObject item4;

    // Use this for initialization
    void Start()
    {
        click_btn = transform.Find("click");
        if (IsButtonClick)
        {
            // A Button is added only when none exists, so one already on the prefab keeps its
            // settings.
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
        }
    }
    /// <summary>
    /// Appends a suffix to key: putItem_itemKey when it is not "", otherwise saveOpenInfoKey when
    /// that is not "". For key "x" with putItem_itemKey "" and saveOpenInfoKey "b" the result is
    /// "xb"; with putItem_itemKey "k" it is "xk" whatever saveOpenInfoKey holds.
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
        // Once an item has been taken the spot is done and takes no more clicks.
        if (isOver)
        {
            return;
        }
        // Only events whose source is the click child are handled.
        if (tr == this.click_btn)
        {
            GameObject obj = gameSceneManager.instance.GetSelectOBJ();
            if (obj != null && useList.Contains(obj.name))
            {
                // GetCanOp is checked before isOver is set, so a refused attempt leaves the spot
                // able to accept a later click.
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                // Set before the flight starts, so clicks during the half second are stopped by
                // the guard at the top.
                isOver = true;

                // A listed name matching none of these branches leaves slot 0 holding whatever it
                // already held.
                if(obj.name == "g2_s10_300Can")
                {
                    this.完成后要打开的物体列表[0] = item1;
                }
                else if (obj.name == "g2_s10_300Shampoo")
                {
                    this.完成后要打开的物体列表[0] = item2;
                }
                else if (obj.name == "g2_s10_FullCan"|| obj.name == "g2_s10_HalfCan")
                {
                    this.完成后要打开的物体列表[0] = item3;
                }
                else if (obj.name == "g2_s10_FullShampooBottle" || obj.name == "g2_s10_HalfShampooBottle")
                {
                    this.完成后要打开的物体列表[0] = item4;
                }

                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                // The reveal is timed on a 0.5 second timer that matches the tween length, so the
                // object opens as the clone arrives. With putFlyAnim off it opens at once.
                if (putFlyAnim)
                {
                    // The selected object needs a child named "daoju". The clone starts at that
                    // child's world pose and is moved under the uiManager root with
                    // worldPositionStays true, so it does not jump when reparented.
                    Transform tmp = obj.transform.Find("daoju");
                    Transform ItemClone = Instantiate(tmp, tmp.position, tmp.rotation, tmp.parent);
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    Timer.TimerCallback _timeCall = delegate (int timerID, object userData)
                    {
                        onOpen();
                    };
                    timerManager.GetInstance().addTimer(0.5f, _timeCall);
                    // OnKill runs when the tween completes or is killed, so the clone is destroyed
                    // either way.
                    ItemClone.DOMove(click_btn.position, 0.5f).OnKill(delegate
                    {
                        DestroyObject(ItemClone.gameObject);
                    });
                }
                else
                {
                    onOpen();
                }
                // With 不销毁道具 true, useItem is not called for the selected object.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(obj.name, true);

                }
            }
            else
            {
                // Reached with no selection or an unlisted item. isOver stays false, so the spot
                // still accepts a later click.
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
}
