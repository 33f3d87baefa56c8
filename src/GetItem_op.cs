/*
 * Sets up item pickups for each entry in GetItemName. Start fills in any empty inspector arrays,
 * finds the click object "item"+n and fly image "itemGet"+n by default, and hides pickups that
 * SQLManager already records under name+keyAdd for LevelInGame. It registers Click on the
 * remaining pickups and clicks auto pickups at once. Click hides the pickup, gives the item to
 * gameSceneManager, records it and may move the help page and switch off a scene object. check
 * then runs OtherCheck, through over, once no pickup object is still active.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GetItem_op : baseGuizi
{
    [Header("存储附加值，特殊物体，比如不同地方拾取同一个道具，时填写")]
    public string keyAdd="";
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
    [Header("被激活后将攻略页码定位到多少页上")]
    public int[] OverChangeHelpPage1;
    // Use this for initialization
    void Start()
    {
        // With no names itemCount stays 0, so the arrays below are created empty and the setup
        // loop does nothing.
        if (GetItemName.Length == 0)
        {
            print("请设置道具名字");
        }
        else
        {  
            itemCount = GetItemName.Length;
        }
        // Empty arrays are replaced with itemCount default entries so indexes line up with
        // GetItemName; a non-empty but shorter array is kept as set.
        if (items.Length == 0)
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
            for (int i = 0; i < itemCount; i++)
        {
            // A use count of 0 is treated as 1, so new entries from a freshly created UseTimes
            // give one use.
            if (UseTimes[i] == 0)
            {
                UseTimes[i] = 1;
            }
            // Only a slot left empty in the inspector falls back to the child named by position,
            // e.g. index 0 looks for "item1".
            if (items[i] == null)
            {
                items[i] = transform.Find("item" + (i + 1));
            }
            if (items[i])
            {
                if (SQLManager.GetInstance().GetGetItemState(GetItemName[i] + keyAdd, LevelInGame))
                {
                    //这个判断条件，注定以后不能使用 这个键去做其他事情
                    items[i].gameObject.SetActive(false);
                }
                else
                {
                    // In button mode a Button is added if missing and Click is hooked under the
                    // "ButtononClick" event tag; otherwise the default event is used. In both
                    // modes i is passed along and comes back as obj[0] in Click.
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
                print("请添加--items" + (i + 1));
            }
            if (showItemGets[i] == null)
            {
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

            if (GetItemName[i] == "")
            {
                print("第" + i + "个道具名字没有设置");
            }

            // Only pickups still active, i.e. not already recorded as picked, are auto-collected
            // during Start.
            if(AotoGetItems[i] && items[i].gameObject.activeSelf)
            {
                Click(items[i], i);
            }

        }
    }

    void over()
    {
        // A destroyed component's transform compares equal to null under Unity's overloaded ==, so
        // OtherCheck is skipped in that case.
        if (transform == null)
        {
            return;
        }
        OtherCheck();
    }

    public void Click(Transform tr,params object[] obj)
    {
        // The index is the boxed int passed as the extra argument when the event was registered.
        int index = (int)obj[0];
        items[index].gameObject.SetActive(false);
        gameSceneManager.instance.getItem(showItemGets[index], GetItemName[index], UseTimes[index]);
        // The stored key adds keyAdd, so one item name picked up in two places is saved as two
        // separate states.
        SQLManager.GetInstance().ChangeGetItemState(GetItemName[index] + keyAdd, LevelInGame, true);
        check(GetItemName[index]);
        // A page is set only when the array reaches this index and the entry is non-zero, so
        // OverChangeHelpPage1 may be shorter than GetItemName.
        if(index < OverChangeHelpPage1.Length && OverChangeHelpPage1[index] != 0)
        {
            GameManager.GetInstance().changeCurPage(OverChangeHelpPage1[index]);
        }
        // The path follows the root format, e.g. "getItemRoot/" + "knife" + "" gives
        // "getItemRoot/knife", which is passed with false to chengeSceneOBJState.
        if(itemPathInscene != "")
        {
            chengeSceneOBJState(itemPathInscene + GetItemName[index] + keyAdd, false);
        }
    }

    /// <summary>
    /// Runs OtherCheck only once every pickup object is inactive; an entry not set up yet (still
    /// null while Start picks up an earlier auto item) counts as not picked.
    /// </summary>
    void check(string itemName)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == null || items[i].gameObject.activeSelf)
            {
                return;
            }
        }
        over();
    }
}
