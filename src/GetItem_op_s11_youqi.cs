/*
 * Gives the player a set of scene items, one per index of GetItemName. Each index pairs a click
 * target, a "fly to bag" image, a use count and an auto-pickup flag. Start fills in empty arrays
 * and missing transforms, and hides items whose picked state is already stored for this level. It
 * also wires click handlers that pass the index through to Click. Click hides the item, hands it
 * to gameSceneManager, stores the picked state, calls onOpen and can hide a matching scene object.
 * Auto-pickup items are collected without a click at Start and on later enables.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetItem_op_s11_youqi : baseGuizi
{
    [Header("是否时buttonClick")]
    public bool IsButtonClick;
    [Header("道具名字")]
    public string[] GetItemName;

    [Header("道具拾取点击图")]
    public Transform[] items;
    [Header("道具飞背包图")]
    public Transform[] showItemGets;
    [Header("道具总数")]
    int itemCount;
    [Header("道具在场景中的根路径 样式getItemRoot/ 或 openGuiziRoot/1/")]
    public string itemPathInscene;
    [Header("拾取道具方式，是否是自动拾取")]
    public bool[] AotoGetItems;
    [Header("道具使用次数")]
    public int[] UseTimes;
    [Header("存储附加值，特殊物体，比如不同地方拾取同一个道具，时填写")]
    public string keyAdd = "";

    /// <summary>
    /// Set inside the setup loop, so it stays false when there are no item names and OnEnable then
    /// does nothing.
    /// </summary>
    bool isInit;
    void Start()
    {
        if (GetItemName.Length == 0 )
        {
            print("请设置道具名字");
        }
        else
        {
            itemCount = GetItemName.Length;
        }
        // An empty inspector array is replaced by one of itemCount entries; a filled array must
        // still hold at least itemCount entries, because the loop indexes each array up to
        // itemCount - 1.
        if (items.Length == 0 )
        {
            items = new Transform[itemCount];
        }

        if (showItemGets.Length == 0)
        {
            showItemGets = new Transform[itemCount];
        }

        if (UseTimes.Length == 0)
        {
            UseTimes = new int[itemCount];
        }
        if (AotoGetItems.Length == 0)
        {
            AotoGetItems = new bool[itemCount];
        }


        //初始化物体

        for (int i = 0; i < itemCount; i++)
        {
            // A use count of 0, which includes every entry of a freshly created array, becomes 1.
            if(UseTimes[i]==0)
            {
                UseTimes[i] = 1;
            }
            if (items[i] == null)
            {
                // Falls back to a child named from a 1-based number, so index 0 looks for "item1"
                // and index 2 for "item3".
                items[i] = transform.Find("item" + (i + 1));
            }
            
            if (items[i])
            {
                // The stored key is the name plus keyAdd, so the same item name taken at two
                // places with different keyAdd values is tracked separately.
                if (SQLManager.GetInstance().GetGetItemState(GetItemName[i] + keyAdd, LevelInGame))
                {
                    items[i].gameObject.SetActive(false);
                }
                else
                {
                    // In button mode a Button is added when missing, and the handler is registered
                    // under the "ButtononClick" event; either way i is passed along and arrives in
                    // Click as obj[0].
                    if (IsButtonClick)
                    {
                        if (items[i].GetComponent<Button>() == null)
                        {
                            items[i].gameObject.AddComponent<Button>();
                        }
                        NewEventInterface.AddOnEvent(items[i], Click, "ButtononClick", i);
                    }
                    else
                    {
                        NewEventInterface.AddOnEvent(items[i], Click, i);
                    }
                }
                
            }
            else
            {
                print("请添加--items" + (i+1));
            }

            if (showItemGets[i] == null)
            {
                // Same 1-based child lookup, e.g. index 0 finds "itemGet1".
                showItemGets[i] = transform.Find("itemGet" + (i + 1));
            }
            if (showItemGets[i])
            {
                Util.SetActive(showItemGets[i], false);
            }
            else
            {
                print("请添加--showItemGets" + (i + 1));
            }
            
            if(GetItemName[i]=="")
            {
                print("第" + i + "个道具名字没有设置");
            }
            // Auto items still shown (not picked on an earlier visit) are collected at start
            // without a click; a missing items entry here throws.
            if (AotoGetItems[i] && items[i].gameObject.activeSelf)
            {
                Click(items[i], i);
            }
            isInit = true;
        }


    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        // Skips the first enable, which happens before Start; later enables pick up an auto item
        // only while it is still shown.
        if (!isInit)
        {
            return;
        }
        for (int i = 0; i < itemCount; i++)
        {
            if (AotoGetItems[i] && items[i].gameObject.activeSelf)
            {
                Click(items[i], i);
            }
        }

    }

    /// <summary>
    /// The first extra argument is the index boxed at registration; tr itself is not read. Steps
    /// run in this order: hide the item, give it to gameSceneManager with its use count, store the
    /// picked state under name plus keyAdd, then call onOpen.
    /// </summary>
    void Click(Transform tr,params  object[] obj)
    {
        int index = (int)obj[0];
        items[index].gameObject.SetActive(false);
        
        gameSceneManager.instance.getItem(showItemGets[index], GetItemName[index], UseTimes[index]);
        SQLManager.GetInstance().ChangeGetItemState(GetItemName[index] + keyAdd, LevelInGame, true);
        onOpen();
        // The scene path is the root, the name and keyAdd joined, e.g. "getItemRoot/" + "key" + ""
        // gives "getItemRoot/key".
        if (itemPathInscene!="")
        {
            chengeSceneOBJState(itemPathInscene+ GetItemName[index]+keyAdd,false);
        }
    }
}
