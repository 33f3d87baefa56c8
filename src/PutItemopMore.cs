/*
 * Makes a drop point that accepts any one of the item names in useItems from the scene's current
 * selection. On start it restores each item already placed, using a saved state under the key
 * built by GetPutItemSaveKey. A click with a matching item reveals the same-named child of
 * itemRoot, either at once or after a 0.5 s flying clone. It then consumes the item unless told
 * not to and saves its state. Completion calls onOpen and sets isOver, either directly or through
 * the over timer callback.
 */
using System.Collections;
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class PutItemopMore : baseGuizi
{
    public delegate void EventHandler();//声明一个事件处理方法的委托
    /// <summary>
    /// Raised when a matching item is used while GetCanOp refuses; the click then ends without
    /// changes.
    /// </summary>
    public event EventHandler cantOPEvent;//声明委托的一个事件  
    public event EventHandler clickEvent;//给外界留下的，整个点击程序中，如果有鼠标左键点击事件进来的回调；

    private Transform click_btn; //点击区域
    private Transform itemRoot;  //道具放置的Image的根；
    [Header("使用道具的名字,只需使用其中之一")]
    public string[] useItems; //使用到此处的根；  只需要有其中之一便算结束；
    [Header("使用道具后不销毁道具")]
    public bool 不销毁道具;
    /// <summary>
    /// Set together with onOpen; once true, Click ignores all input.
    /// </summary>
    private bool isOver ;//判定当前对象是否使用完成

    public bool putFlyAnim;//道具是否有飞行动画
    public bool animPut; //道具放入是否有动画

    public GameObject noNothingToPutOBJ; //道具放入入口，如果没有选中道具则显示
    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;

    public bool IsButtonClick = false;//是否点击按钮触发事件

    /// <summary>
    /// Item names from useItems; Click tests the selected object's name against them by string
    /// value.
    /// </summary>
    System.Collections.ArrayList useList = new System.Collections.ArrayList(); //使用到此处的表单；

    void Start()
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
            NewEventInterface.AddOnEvent(click_btn, Click);//监听点击放入道具

        }
       

        for (int i = 0; i < useItems.Length; i++)
        {
            useList.Add(useItems[i]);
            string saveKey = GetPutItemSaveKey(useItems[i]);
           
            // Empty names are skipped; a restored item needs an itemRoot child with exactly its
            // name.
            if (useItems[i]!=""&& SQLManager.GetInstance().GetPutItemState(saveKey, LevelInGame, sceneInGame))
            {
                itemRoot.Find(useItems[i]).gameObject.SetActive(true);
                
            }
            
          
        }
    }

  
    /// <summary>
    /// Builds the save key as the item name plus putItem_itemKey, or plus saveOpenInfoKey when
    /// putItem_itemKey is empty. Example: item lamp with putItem_itemKey A gives lampA; with it
    /// empty and saveOpenInfoKey door1, the key is lampdoor1.
    /// </summary>
    string GetPutItemSaveKey(string key) 
    {
        string s = key;
        if (putItem_itemKey == "")
        {
            if (saveOpenInfoKey != "")
            {
                s += saveOpenInfoKey;
            }
        }
        else
        {
            s += putItem_itemKey;
        }

        return s;
    }
    void Click(Transform tr)
    {
        if (isOver) return; // 如果游戏已经完成则直接返回，不进行操作；

        if (tr == click_btn)
        {

            GameObject itemOBJ = gameSceneManager.instance.GetSelectOBJ(); //艾特获取当前选中的框；如果没有则为空
            
            if (itemOBJ != null && useList.Contains(itemOBJ.name)) //如果道具列表包含选中的这个道具则进来
            {

                if (!GetCanOp())
                {
                    if(cantOPEvent!=null)
                        cantOPEvent();
                    return;
                }
                string saveKey = GetPutItemSaveKey(itemOBJ.name);
        
                // An item already saved as placed under this key is not placed again, so a repeat
                // click for it stops here.
                if (SQLManager.GetInstance().GetPutItemState(saveKey, LevelInGame, sceneInGame))
                {
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                if (putFlyAnim)
                {
                    Transform daoju = itemOBJ.transform.Find("daoju");   //目前道具Prefab的名字为daoju；  
                    Transform ItemClone = Instantiate<Transform>(daoju, daoju.position, daoju.rotation, daoju.parent); //克隆道具的Image，全屏显示，用于飞行动画；
                    // Reparented to the UI manager with its world position kept; the clone is
                    // destroyed when its 0.5 s move ends, while the timer hands the matching
                    // itemRoot child to op11.
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    timerManager.GetInstance().addTimer(0.5f,op11,itemRoot.Find(itemOBJ.name));
                    ItemClone.DOMove(click_btn.position, 0.5f).OnKill(() => {
                        DestroyObject(ItemClone.gameObject);
                    });

                }
                else
                {
                    itemRoot.Find(itemOBJ.name).gameObject.SetActive(true); // 设置道具的ITEM根显示
                    if (animPut && itemRoot.Find(itemOBJ.name).GetComponent<Image>() != null)
                    {
                        // Zero-length tweens snap the child to transparent and zero scale; it then
                        // grows back with an OutBack overshoot and fades in over 0.3 s.
                        itemRoot.Find(itemOBJ.name).GetComponent<Image>().DOFade(0, 0);
                        itemRoot.Find(itemOBJ.name).DOScale(0, 0);
                        itemRoot.Find(itemOBJ.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                        itemRoot.Find(itemOBJ.name).GetComponent<Image>().DOFade(1, 0.3f);
                    }
                   
                }

                // The flying path checks completion in op11 instead, after the child is visible;
                // with animPut the finish waits 0.5 s here or 0.3 s there, through over.
                if (!putFlyAnim && checkIsOk())
                {
                        // 这里执行完成该任务的完成情况；
                        if (animPut)
                        {
                         timerManager.GetInstance().addTimer(0.5f, over);
                        }
                        else
                        {
                         onOpen(); //执行完成以后的回调；
                         isOver = true;
                        }
                    
                }

                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(itemOBJ.name, true);
                }

                // The state is saved at click time, before a flying item lands.
                SQLManager.GetInstance().ChangePutItemState(saveKey, LevelInGame, sceneInGame, true);
                return;
            }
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

    /// <summary>
    /// Timer callback of the flying path: tr1 is the itemRoot child passed as user data; it is
    /// shown, popped in like the direct path, and then checked for completion.
    /// </summary>
    void op11(int id,object tr1) // 动画修改；
    {
        Transform tr = ((Transform)tr1);
       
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
    void over(int ID,System.Object obj) 
    {
        onOpen(); //执行完成以后的回调；
        isOver = true;
    }
    bool checkIsOk()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (itemRoot.GetChild(i).gameObject.activeSelf == false)
            {
                return true;
            }
        }
        return false;
    }
}
