/*
 * Sets up pickable items at one scene spot and hands each one to the inventory when clicked. Start
 * sizes the parallel arrays to GetItemName, finds missing views by child name, and hides items
 * already picked on this level. It also wires click handlers and takes items flagged in
 * AotoGetItems. Click hides the item, gives it through gameSceneManager, records it in SQLManager
 * under its name plus keyAdd, and hides the matching scene object. Once every item is hidden, over
 * runs OtherCheck.
 */
using UnityEngine;

public class GetItemopMore : baseGuizi
{
    [Header("是否时buttonClick")]
    public bool IsButtonClick;
    [Header("道具名字,只会获得其中之一")]
    public string[] GetItemName;
    [Header("道具拾取点击图")]
    public Transform[] items;
    [Header("道具飞背包图")]
    public Transform[] showItemGets;
    [Header("道具总数")]
    private int itemCount;
    [Header("道具在场景中的根路径 样式getItemRoot/ 或 openGuiziRoot/1/")]
    public string itemPathInscene;
    [Header("拾取道具方式，是否是自动拾取")]
    public bool[] AotoGetItems;
    [Header("道具使用次数")]
    public int[] UseTimes;
    [Header("存储附加值，特殊物体，比如不同地方拾取同一个道具，时填写")]
    public string keyAdd = "";
    
    void Start()
    {
        if (GetItemName.Length == 0)
        {
            print("请设置道具名字");
        }
        else
        {
            itemCount = GetItemName.Length;
        }
        // Empty arrays become arrays of itemCount entries. For example, two names give items of
        // length 2, later filled from the children "item1" and "item2".
        if (items.Length == 0) items = new Transform[itemCount];
        if (showItemGets.Length == 0) showItemGets = new Transform[itemCount];
        if (UseTimes.Length == 0) UseTimes = new int[itemCount];
        if (AotoGetItems.Length == 0) AotoGetItems = new bool[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            if (UseTimes[i] == 0) UseTimes[i] = 1;
            if (items[i] == null)
            {
                items[i] = transform.Find("item" + (i + 1));

            }
            if (items[i])
            {

                // The picked state is keyed by name plus keyAdd and LevelInGame, so the same item
                // can be tracked separately at different spots.
                if (SQLManager.GetInstance().GetGetItemState(GetItemName[i] + keyAdd, LevelInGame))
                {

                    items[i].gameObject.SetActive(false);

                }
                else if (IsButtonClick)
                {
                    // Button mode needs a Button, so one is added when missing; the index goes
                    // along as the handler argument.
                    if (items[i].GetComponent<UnityEngine.UI.Button>() == null)
                    {
                        items[i].gameObject.AddComponent<UnityEngine.UI.Button>();

                    }

                    NewEventInterface.AddOnEvent(items[i], Click, "ButtononClick", i);

                }
                else
                {

                    NewEventInterface.AddOnEvent(items[i], Click, i);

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
            // Auto items are taken at once through Click, unless they were already hidden as
            // picked.
            if (AotoGetItems[i] && items[i].gameObject.activeSelf)
            {
                Click(items[i], i);

            }
        }
        for (int i = 0; i < itemCount; i++)
        {
            // The first item still showing whose inventory count is below 1 is given at once, then
            // onOpen runs and Start stops.
            if (items[i] && items[i].gameObject.activeSelf)
            {
                if (SQLManager.GetInstance().GetItemCount(GetItemName[i]) < 1)
                {
                    print(SQLManager.GetInstance().GetItemCount(GetItemName[i]));
                    items[i].gameObject.SetActive(false);
                    gameSceneManager.instance.getItem(showItemGets[i], GetItemName[i], UseTimes[i]);
                    SQLManager.GetInstance().ChangeGetItemState(GetItemName[i] + keyAdd, LevelInGame, true);
                    if (itemPathInscene != "")
                        chengeSceneOBJState(itemPathInscene + GetItemName[i] + keyAdd, false);
                    onOpen();
                    return;
                }
            }
        }
       
    }

    void over()
    {
        // Unity's null comparison is true once the object is destroyed, so a later call does
        // nothing.
        if (transform == null) return;
            OtherCheck();

    }

    void Click(Transform tr, params object[] obj)
    {
        // The index given when the handler was registered selects the entries in every parallel
        // array.
        int index = (int)obj[0];
        items[index].gameObject.SetActive(false);
        gameSceneManager.instance.getItem(showItemGets[index], GetItemName[index], UseTimes[index]);
        SQLManager.GetInstance().ChangeGetItemState(GetItemName[index] + keyAdd, LevelInGame, true);
        check(GetItemName[index]);
        if (itemPathInscene != "")
            chengeSceneOBJState(itemPathInscene + GetItemName[index] + keyAdd, false);
    }
    void check(string itemName)
    {
        // Nothing happens until every item is hidden; a null entry (not set up yet while Start
        // picks up an earlier auto item) counts as still shown.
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
