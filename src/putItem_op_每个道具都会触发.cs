/*
 * Lets any one of several listed items be put into its own slot, and each placement is saved and
 * completes the panel by itself. Start registers Click on the "click" child, as a Button click
 * when IsButtonClick is set or through the default event otherwise, and shows slots already saved
 * as put. Click checks the selected object against useList and refuses items already saved. It
 * then shows the slot, at once or through op11 after a fly animation, and points slot 0 of the
 * inherited finish lists at this item's entries before saving the state. checkIsOk always returns
 * true, so every placement reaches onOpen.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// name：put   card
/// 所有道具都会触发，(和putItem区分开)
/// </summary>
public class putItem_op_每个道具都会触发 : baseGuizi
{
    Transform click_btn;
    Transform itemRoot;
    /// <summary>
    /// Copy of useItems filled in Start, used for the membership test in Click.
    /// </summary>
    ArrayList useList = new ArrayList();

    [Header("使用道具的名字")]
    public string[] useItems;


    [Header("放之后完成，索引和道具一致")]
    public GameObject[] overOpenList;
    [Header("放之后关闭，索引和道具一致")]
    public GameObject[] overCloseList;

    [Header("使用道具后不销毁道具")]
    public bool 不销毁道具;

    public bool putFlyAnim;
    public bool animPut;
    public GameObject noNothingToPutOBJ;

    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;



    /// <summary>
    /// 放道具的按钮，在别的标签里面，所以第二次进入之后还是沿用了第一次的状态
    /// </summary>
    public bool IsButtonClick;

    public delegate void EventHandler();
    public event EventHandler cantOPEvent;
    public event EventHandler clickEvent;

    void Start()
    {
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");

       
        if (IsButtonClick)
        {
            if (click_btn.GetComponent<Button>()==null)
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
            // Saved states are read under the suffixed key from GetPutItemSaveKey, while slots are
            // looked up under the plain item name.
            string saveKey = GetPutItemSaveKey(useItems[i]);
            if (useItems[i] != "" && SQLManager.GetInstance().GetPutItemState(saveKey, LevelInGame, sceneInGame))
            {
                itemRoot.Find(useItems[i]).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Appends putItem_itemKey when it is set, else saveOpenInfoKey when that is set, else returns
    /// the name unchanged. For "cup", putItem_itemKey "A" gives "cupA"; with it empty and
    /// saveOpenInfoKey "s1", the key is "cups1".
    /// </summary>
    string GetPutItemSaveKey(string key)
    {
        string keyp = key;
        if (putItem_itemKey=="")
        {
            if (saveOpenInfoKey != "")
            {
                keyp += saveOpenInfoKey;
            }
        }
        else
        {
            keyp += putItem_itemKey;  
        }

        return keyp;

    }

   

  
    /// <summary>
    /// Linear search that returns the first matching position, or -1 when the name is absent. Click
    /// only calls it for names already found in useList, which mirrors useItems.
    /// </summary>
    int getItemIndex(string itemName)
    {
        for (int i = 0; i < useItems.Length; i++)
        {
            if (useItems[i] == itemName)
            {
              return i;
            }
        }
        return -1;
    }

    void Click(Transform tr)
    {
        if (tr == click_btn)
        {
            GameObject opOBJ = gameSceneManager.instance.GetSelectOBJ();
            if (opOBJ != null && useList.Contains(opOBJ.name))
            {

                // The GetCanOp test runs before the already-put test, so cantOPEvent can fire for
                // an item that was already saved.
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }

                       
                
                string saveKey = GetPutItemSaveKey(opOBJ.name);
                // Each save key can be put only once; a saved true state ends the click silently.
                if (SQLManager.GetInstance().GetPutItemState(saveKey, LevelInGame, sceneInGame))
                {
                    return;
                }
            


                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

                if (putFlyAnim)
                {
                    // The clone starts under the bag item's parent and is moved under uiManager
                    // keeping its world position. It then flies to the button's world position in
                    // 0.5 s, while op11 shows the slot on a timer of the same length.
                    Transform itemCube = opOBJ.transform.Find("daoju");
                    Transform ItemClone = Instantiate(itemCube, itemCube.position, itemCube.rotation, itemCube.parent);
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    timerManager.GetInstance().addTimer(0.5f, op11, itemRoot.Find(opOBJ.name));
                    ItemClone.DOMove(click_btn.position, 0.5f).OnKill(() =>
                    {
                        DestroyObject(ItemClone.gameObject);
                    });

                }
                else
                {

                    itemRoot.Find(opOBJ.name).gameObject.SetActive(true);
                     if (animPut && itemRoot.Find(opOBJ.name).GetComponent<Image>() != null)
                    {
                      itemRoot.Find(opOBJ.name).GetComponent<Image>().DOFade(0, 0);
                          itemRoot.Find(opOBJ.name).DOScale(0, 0);
                          itemRoot.Find(opOBJ.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                      itemRoot.Find(opOBJ.name).GetComponent<Image>().DOFade(1, 0.3f);
                    }

                }

                // Runs before any onOpen call, including the delayed ones, so the finish lists
                // already hold this item's entries when completion comes.
                setOP(getItemIndex(opOBJ.name));

                // checkIsOk is always true, so the direct path opens now, or after 0.5 s with
                // animPut; the fly path opens from op11.
                if (!putFlyAnim && checkIsOk())
                {
                    if (animPut)
                    {
                        timerManager.GetInstance().addTimer(0.5f, over);
                    }
                    else
                    {
                        onOpen();
                    }

                }


                // When the item is kept, the selection is cleared instead of the item being used.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(opOBJ.name, true);
                }
                else
                {
                    gameSceneManager.instance.ClearselectItem();
                }
                // Saved last, after the item was used or deselected.
                SQLManager.GetInstance().ChangePutItemState(saveKey, LevelInGame, sceneInGame, true);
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
     /// Timer callback for the fly path; tr1 is the slot passed to addTimer. It shows the slot with
     /// the optional fade and scale-in, then opens at once, or 0.3 s later when animPut is set.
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
            }
        }
    }

    /// <summary>
    /// index is the item's position in useItems. Slot 0 of each inherited list is overwritten only
    /// when the matching array is long enough, so a shorter overCloseList leaves the previous
    /// slot-0 value. With two open entries and one close entry, index 1 sets only the open entry.
    /// </summary>
    void setOP(int index)
    {
        if (overOpenList.Length > index)
        {
            完成后要打开的物体列表[0] = overOpenList[index];
        }
        if (overCloseList.Length > index)
        {
            完成后要关闭的物体列表[0] = overCloseList[index];
        }
    }


    void over(int ID, object obj)
    {
        onOpen();
    }



    /// <summary>
    /// Always true, so each placement completes the panel by itself.
    /// </summary>
    bool checkIsOk()
    {
        return true;
    }
}
