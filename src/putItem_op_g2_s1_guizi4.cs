/*
 * Handles a click spot that accepts g2_s1_lianbei1 or another listed item, records a marker value
 * for it through SetOtherInfo and reveals GetItem1 or GetItem2. Start finds the "click" child,
 * registers Click and copies useItems into useList. Click checks the selection and GetCanOp. It
 * then uses GetOtherInfo to refuse an item whose marker already holds its value ("5" under
 * g2_s1_lianbei1, "9" under g2_s1_lianbei2). After that it sets slot 0 of 完成后要打开的物体列表 and calls
 * onOpen, at once or half a second later while a clone flies in. The item is consumed unless 不销毁道具
 * is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using System;

public class putItem_op_g2_s1_guizi4 : baseGuizi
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
    public GameObject noNothingToPutOBJ;
    public delegate void EventHandler();
    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;
    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;
    public bool IsButtonClick;

    /// <summary>
    /// GetItem1 is revealed for g2_s1_lianbei1; GetItem2 is revealed for any other accepted item.
    /// </summary>
    public GameObject GetItem1;
    public GameObject GetItem2;

    private GameObject showOverOBJ;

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
        }
    }
    /// <summary>
    /// Appends putItem_itemKey when it is not "", otherwise saveOpenInfoKey when that is not "".
    /// For key "x" and putItem_itemKey "k" it returns "xk".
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
        // Click has no isOver check; repeat puts are limited only by the markers below.
        if (tr == this.click_btn)
        {
            GameObject obj = gameSceneManager.instance.GetSelectOBJ();
            // Needs a selection named in useItems; otherwise clickEvent fires and the hint object
            // is shown.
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
                
                // Any listed item other than g2_s1_lianbei1 takes the else branch and is tracked
                // under the g2_s1_lianbei2 key.
                if(obj.name =="g2_s1_lianbei1")
                {
                    // The "0" default lets the first put through. Once "5" is stored, the click
                    // returns before any sound, reveal or consumption, until a different value is
                    // stored under that key.
                    if(GetOtherInfo("g2_s1_lianbei1","0") =="5")
                    {
                        return;
                    }

                    // 5 + "" stores the string "5", the same text the check above compares with.
                    SetOtherInfo("g2_s1_lianbei1", 5 + "");
                    this.完成后要打开的物体列表[0] = GetItem1;
                }
                else
                {
                    if (GetOtherInfo("g2_s1_lianbei2", "0") == "9")
                    {
                        return;
                    }

                    // Stores "9", which makes the check above refuse the next g2_s1_lianbei2 put.
                    SetOtherInfo("g2_s1_lianbei2", 9 + "");

                    this.完成后要打开的物体列表[0] = GetItem2;
                }

                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                if (putFlyAnim)
                {
                    // The selected object needs a child named "daoju". Its clone keeps its world
                    // position when moved under the uiManager root.
                    Transform tmp = obj.transform.Find("daoju");
                    Transform ItemClone = Instantiate(tmp, tmp.position, tmp.rotation, tmp.parent);
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    Timer.TimerCallback _timeCall = delegate (int timerID, object userData)
                    {
                        onOpen();
                    };
                    // The 0.5 second timer matches the tween length. With putFlyAnim off, onOpen
                    // runs at once below.
                    timerManager.GetInstance().addTimer(0.5f, _timeCall);
                    // OnKill destroys the clone whether the tween completes or is killed.
                    ItemClone.DOMove(click_btn.position, 0.5f).OnKill(delegate
                    {
                        DestroyObject(ItemClone.gameObject);
                    });
                }
                else
                {
                    onOpen();
                }
                // The marker is already stored at this point, whether or not the item is consumed.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(obj.name, true);

                }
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
}
