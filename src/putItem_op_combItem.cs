/*
 * Lets the player put a selected bag item into a slot and finishes the panel once every slot is
 * filled. Clicking the "click" child with an object whose name is listed in useItems does several
 * things: it shows the itemRoot child with the same name, saves the put state through SQLManager,
 * and calls onOpen and sets isOver when all itemRoot children are active. Start builds useList and
 * registers Click, and initItem redraws the slots from the save on each later enable. The fly path
 * hands showing the slot and the completion check to op11 through a 0.5 s timer, while the direct
 * path does both inside Click.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// name：put   card
/// </summary>
public class putItem_op_combItem : baseGuizi
{
    Transform click_btn;
    Transform itemRoot;
    /// <summary>
    /// Names split from the comma-separated useItems, filled once in Start; Click only accepts a
    /// selected object whose name is in here. "a,b" gives two entries, and a trailing comma adds an
    /// empty one.
    /// </summary>
    ArrayList useList = new ArrayList();
    /// <summary>
    /// Name of the object that was selected when initItem last ran; checkIsOk passes it to useItem
    /// with false on completion.
    /// </summary>
    string showItemName = "";

    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver;

    public bool putFlyAnim;
    public bool animPut;
    public GameObject noNothingToPutOBJ;

    /// <summary>
    /// Set at the end of Start. Unity runs OnEnable before Start on first activation, so OnEnable
    /// uses this flag to skip initItem until itemRoot has been found.
    /// </summary>
    bool init;



    public delegate void EventHandler();
    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;

    void Start()
    {
        itemRoot = transform.Find("itemRoot");

        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click);

        string[] useItemStrs = useItems.Split(',');
        for (int i = 0; i < useItemStrs.Length; i++)
        {
            useList.Add(useItemStrs[i]);
        }
        initItem();
        init = true;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (init)
        {
            initItem();
        }
    }

    /// <summary>
    /// With no selected object, aotoClose is scheduled on a zero-delay timer and nothing else runs.
    /// Otherwise only the slot named like the selected object is shown, and then every item saved
    /// as put for this level and scene is shown as well.
    /// </summary>
    private void initItem()
    {
        GameObject opOBJ = gameSceneManager.instance.GetSelectOBJ();
        if (opOBJ == null)
        {
            timerManager.GetInstance().addTimer(0f, aotoClose, transform);
            return;
        }
        showItemName = opOBJ.name;

        for (int k = 0; k < itemRoot.childCount; k++)
        {
            if (opOBJ != null && itemRoot.GetChild(k).name == opOBJ.name)
            {
                itemRoot.GetChild(k).gameObject.SetActive(true);
            }
            else
            {
                itemRoot.GetChild(k).gameObject.SetActive(false);
            }

        }

        string[] items = useItems.Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != "" && SQLManager.GetInstance().GetPutItemState(items[i], LevelInGame, sceneInGame))
            {
              print(items[i] + "---" + true);
                itemRoot.Find(items[i]).gameObject.SetActive(true);
            }
        }
    }


    void Click(Transform tr)
    {

        if (isOver)
        {
            return;
        }

        if (tr == click_btn)
        {
            GameObject opOBJ = gameSceneManager.instance.GetSelectOBJ();
            if (opOBJ != null && useList.Contains(opOBJ.name))
            {
                string key = opOBJ.name;

                // A visible slot means this item was already put, so the click is ignored with no
                // sound and no event.
                if (itemRoot.Find(key).gameObject.activeSelf)
                {
                    return;
                }

                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }

                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

                // The clone is parented under uiManager and then moved under this panel. op11
                // shows the matching slot after 0.5 s, the same length as the move tween, and the
                // clone is destroyed when that tween is killed at its end.
                if (putFlyAnim)
                {
                    Transform itemCube = opOBJ.transform.Find("daoju");
                    Transform ItemClone = Instantiate(itemCube, itemCube.position, itemCube.rotation, uiManager.instance.transform);
                    // SetParent keeps the clone's world position, so it starts where the bag
                    // item is and is tweened to the click button's local position.
                    ItemClone.SetParent(transform, true);
                    timerManager.GetInstance().addTimer(0.5f, op11, itemRoot.Find(key));
                    ItemClone.DOLocalMove(click_btn.localPosition, 0.5f).OnKill(() =>
                    {
                        DestroyObject(ItemClone.gameObject);
                    });
                }
                else
                {

                    itemRoot.Find(key).gameObject.SetActive(true);

                    // Snaps the slot to transparent and scale 0, then over 0.3 s grows it back
                    // with an OutBack overshoot while fading it in.
                    if (animPut && itemRoot.Find(key).GetComponent<Image>() != null)
                    {
                      itemRoot.Find(key).GetComponent<Image>().DOFade(0, 0);
                          itemRoot.Find(key).DOScale(0, 0);
                          itemRoot.Find(key).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                      itemRoot.Find(key).GetComponent<Image>().DOFade(1, 0.3f);
                    }
                }

                // Saved at once, even on the fly path where the slot only appears 0.5 s later.
                SQLManager.GetInstance().ChangePutItemState(key, LevelInGame, sceneInGame, true);

                // Skipped on the fly path because the slot is not active yet; op11 runs the check
                // there. With animPut, completion waits 0.5 s so the scale-in can play first.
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
                    gameSceneManager.instance.useItem(key, true);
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

    /// <summary>
    /// Timer callback for the fly path; tr1 is the slot Transform passed to addTimer. It shows the
    /// slot with the same optional fade and scale-in, then runs the completion check, waiting a
    /// further 0.3 s when animPut is set.
    /// </summary>
    void op11(int id, object tr1)
    {
        Transform tr = (Transform)tr1;
        tr.gameObject.SetActive(true);

        if (animPut && tr.GetComponent<Image>() != null)
        {
          tr.GetComponent<Image>().DOFade(0, 0);
              tr.DOScale(0, 0);
              tr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
          tr.GetComponent<Image>().DOFade(1, 0.3f);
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

    /// <summary>
    /// Finishes the panel; setting isOver makes every later Click return at once.
    /// </summary>
    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }


    /// <summary>
    /// Returns false at the first inactive child: with slots A and B where only A is active, the
    /// result is false. Only when all children are active, or there are none, does it call
    /// useItem(showItemName, false), so each true result repeats that call.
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
        print(showItemName);
        gameSceneManager.instance.useItem(showItemName, false);

        return true;
    }
}
