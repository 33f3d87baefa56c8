/*
 * Runs the find-items panel, where up to three groups of named scene objects must be clicked in
 * list order while three slot images under the UI root show each group's next target. Start
 * restores progress from a comma-separated saved string, lights or dims the slots, and hides scene
 * objects already found. click advances a group's counter, may first open a linked panel through
 * openOtherCheck, updates the slot through changeShowItem or overShowItem, and saves with
 * saveValue. When a group finishes, a delayed check waits until every object in items is hidden,
 * then hands the slot items to the scene through toItem.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 功能描述：找东西面板的控制脚本，找东西面板的显示依赖于此脚本，
/// </summary>
public class FindItem : baseGuizi
{
    /// <summary>
    /// 第一组道具名称
    /// </summary>
    public string[] itemList1;
    /// <summary>
    /// 第二组道具名称
    /// </summary>
    public string[] itemList2;
    /// <summary>
    /// 第三组道具名称
    /// </summary>
    public string[] itemList3;

    /// <summary>
    /// 道具位置
    /// </summary>
    public Transform[] items;
    /// <summary>
    /// 开关激活存储方式，该游戏场景中已经具备了区分关卡的存储方式
    /// </summary>
    [Header("存储标识")]
    public string save;
    /// <summary>
    /// 点选的物体是否需要打开其它道具面板
    /// </summary>
    public string[] openOtherOpItem;
    /// <summary>
    /// 其它道具面板
    /// </summary>
    public GameObject[] openOtherOp;
    /// <summary>
    /// 打开其它道具面板后是否会影响本道具面板游戏进行，如果是则会取消点击的道具项
    /// </summary>
    public bool[] isOverGet;
    /// <summary>
    /// 其它道具面板控制
    /// </summary>
    bool[] otherOpControl;

    /// <summary>
    /// 大物体内部组成物质数量
    /// </summary>
    int itemNum;

    /// <summary>
    /// 在此面板大物体的位置，即大物体后生成的子生的组成物质
    /// </summary>
    Transform itemRoot;
    /// <summary>
    /// 第一组当前处于第几个物质
    /// </summary>
    int count1;
    /// <summary>
    /// 第二组当前处于第几个物质
    /// </summary>
    int count2;
    /// <summary>
    /// 第三组当前处于第几个物质
    /// </summary>
    int count3;
    /// <summary>
    /// Set once check has given the final items, so a second delayed check gives nothing.
    /// </summary>
    bool isGiven;

    /// <summary>
    /// Indexed by group 1's counter before it is incremented, so entry k applies when the k-th item
    /// (from 0) is found; a value of 0, or a counter past the array end, leaves the guide page
    /// unchanged.
    /// </summary>
    [Header("被激活后将攻略页码定位到多少页上")]
    public int[] HelpPage1;
    /// <summary>
    /// Same rule as HelpPage1, applied to group 2 with count2.
    /// </summary>
    [Header("被激活后将攻略页码定位到多少页上")]
    public int[] HelpPage2;
    /// <summary>
    /// Same rule as HelpPage1, applied to group 3 with count3.
    /// </summary>
    [Header("被激活后将攻略页码定位到多少页上")]
    public int[] HelpPage3;

    /// <summary>
    /// OnEnable also calls this method, so each activation rebuilds the opened-panel flags, reloads
    /// the saved progress and registers the click handlers on items again.
    /// </summary>
    void Start()
    {
        /*初始化其他面板控制数组*/
        otherOpControl = new bool[openOtherOpItem.Length];
        // An entry counts as opened when its per-level flag was stored as "true"; openOtherCheck
        // then lets that item's click count at once instead of opening the panel again.
        for (int i = 0; i < openOtherOpItem.Length; i++)
        {
            if (GetOtherInfo("ItemOp" + GameManager.cur_level + openOtherOpItem[i], "false").Equals("true"))
            {
                otherOpControl[i] = true;
            }
            else
            {
                otherOpControl[i] = false;
            }
        }
        /*获取视图root*/
        itemRoot = GameObject.Find("Canvas_ui/Root/uiPanel/FindRoot/root").transform;
        /*获取之前存储的选择道具的标识位*/
        string str = GetOtherInfo("findItem" + GameManager.cur_level + save, "");
        /*移入视图*/
        itemRoot.DOLocalMoveX(5f, 0.5f);
        /*初始化按钮的点击事件*/
        for (int i = 0; i < items.Length; i++)
        {
            // Every position object in items is routed to click, which finds the group by matching
            // the object's name.
            NewEventInterface.AddOnEvent(items[i], click);
        }
        // itemNum is 1 by default, 2 when itemList2 has entries, and 3 whenever itemList3 has
        // entries, even if itemList2 is empty; saveValue and check use it to decide how many slots
        // to write and award.
        itemNum = 1;
        /*判断游戏类型*/
        if (itemList2.Length != 0)
        {
            itemNum = 2;
        }
        if (itemList3.Length != 0)
        {
            itemNum = 3;
        }
        /*如果存储项不为空，先使用存储项*/
        if (!str.Equals(""))
        {
            Debug.Log(str);
            // The saved string has one field per slot in the format saveValue writes: the group's
            // current target name, "WC" for a finished group, or empty for an unused slot. For
            // example, "b,WC," means group 1 waits for b, group 2 is done and slot 3 is unused.
            string[] slots = str.Split(',');
            for (int i = 0; i < slots.Length; i++)
            {
                /*初始化游戏状态改变与不改变怎么告知影响本脚本*/
                if (!slots[i].Equals(""))
                {
                    if (slots[i].Equals("WC"))//如果存储项中写的已完成，则显示已完成显示项，以及改变相应的数量标识
                    {
                        // A finished group shows its last item's "GC" sprite at full colour and
                        // sets the counter to the list length, so click no longer matches that
                        // group and the hiding loops below hide all of its objects.
                        if (i == 0)
                        {
                            initShowItem(itemList1[itemList1.Length - 1] + "GC", 0, true);
                            count1 = itemList1.Length;
                        }
                        else if (i == 1)
                        {
                            initShowItem(itemList2[itemList2.Length - 1] + "GC", 1, true);
                            count2 = itemList2.Length;
                        }
                        else if (i == 2)
                        {
                            initShowItem(itemList3[itemList3.Length - 1] + "GC", 2, true);
                            count3 = itemList3.Length;
                        }
                    }
                    else
                    {
                        if (i == 0)//中途道具列表中的一项物体，显示道具项，与改变相应的数量标识
                        {
                            initShowItem(slots[i], 0, false);
                            // The counter becomes the index of the saved name in the list; with
                            // itemList1 {a, b, c} and saved "b", count1 is 1 and a is hidden
                            // below. A name not in the list leaves the counter unchanged.
                            for (int j = 0; j < itemList1.Length; j++)
                            {
                                if (slots[i].Equals(itemList1[j]))
                                {
                                    count1 = j;
                                }
                            }
                        }
                        else if (i == 1)
                        {
                            initShowItem(slots[i], 1, false);
                            for (int j = 0; j < itemList2.Length; j++)
                            {
                                if (slots[i].Equals(itemList2[j]))
                                {
                                    count2 = j;
                                }
                            }
                        }
                        else if (i == 2)
                        {
                            initShowItem(slots[i], 2, false);
                            for (int j = 0; j < itemList3.Length; j++)
                            {
                                if (slots[i].Equals(itemList3[j]))
                                {
                                    count3 = j;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An empty field makes that slot's image fully transparent, which hides the
                    // slot for an unused group.
                    itemRoot.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 0);
                }
            }
        }
        else//游戏刚开始进入查找环节初始化某些值
        {
            // With no saved progress, each non-empty group's first item is shown dimmed in its
            // slot, and the counters are not changed here.
            if (itemList1.Length != 0)
            {
                initShowItem(itemList1[0], 0, false);//初始化第一组
            }
            if (itemList2.Length != 0)
            {
                initShowItem(itemList2[0], 1, false);//初始化第二组
            }
            if (itemList3.Length != 0)
            {
                initShowItem(itemList3[0], 2, false);//初始化第三组
            }
        }
        //开始游戏时判断查找现场物体是否存在，若不存在则隐藏
        for (int i = 1; i <= count1; i++)
        {
            // Objects before the current target have already been found, so for count1 = 2 the
            // objects named itemList1[0] and itemList1[1] under this panel are deactivated. Each
            // name must match a child path under this transform.
            transform.Find(itemList1[i - 1]).gameObject.SetActive(false);
        }
        for (int i = 1; i <= count2; i++)
        {
            transform.Find(itemList2[i - 1]).gameObject.SetActive(false);
        }
        for (int i = 1; i <= count3; i++)
        {
            transform.Find(itemList3[i - 1]).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Running Start again on each activation re-reads the saved progress, so the slots and scene
    /// objects match the stored state when the panel returns.
    /// </summary>
    void OnEnable()
    {
        base.OnEnable();
        Start();
        /*移入视图*/
        itemRoot.DOLocalMoveX(5f, 0.5f);
    }

    /// <summary>
    /// Slides the slot strip out to local x 480 over 0.5 s; Start and OnEnable bring it back to x
    /// 5.
    /// </summary>
    void OnDisable()
    {
        /*移出视图*/
        itemRoot.DOLocalMoveX(480f, 0.5f);
    }

    /// <summary>
    /// 初始化/显示物体组成物质
    /// </summary>
    /// <param name="itemName"></param>
    void initShowItem(string itemName, int slot, bool isDone)
    {
        // Sprites are looked up per level under Resources as item{cur_level}/{name}; with
        // cur_level 3 and name key the path is item3/key. A missing sprite falls back to the
        // default sprite and logs the name.
        Sprite sp = Resources.Load("item" + GameManager.cur_level + "/" + itemName, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sp = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        // The slot child takes the item's name so that toItem can later find it with itemRoot.Find
        // by that name.
        itemRoot.GetChild(slot).name = itemName;
        itemRoot.GetChild(slot).GetComponent<Image>().sprite = sp;
        // Done items appear at full white, and pending targets are tinted to 0.3 grey. Both
        // colours have alpha 1, which undoes the transparent state given to unused slots.
        if (isDone)
        {
            itemRoot.GetChild(slot).GetComponent<Image>().color = new Color(1, 1, 1);
        }
        else
        {
            itemRoot.GetChild(slot).GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
        }
    }

    /// <summary>
    /// 改变物体组成物质
    /// </summary>
    /// <param name="itemName"></param>
    void changeShowItem(string itemName, int slot, bool isDone)
    {
        // Uses the same sprite lookup and default fallback as initShowItem.
        Sprite SpriteLocal = Resources.Load("item" + GameManager.cur_level + "/" + itemName, typeof(Sprite)) as Sprite;
        if (SpriteLocal == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            SpriteLocal = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        // The slot is renamed at once, before the fade ends, so a lookup by name made during the
        // animation already finds the new item.
        Transform trLocal = itemRoot.GetChild(slot);
        trLocal.name = itemName;
        // Fades the current sprite to alpha 0 over 0.5 s, then swaps in the new sprite and tweens
        // the colour back to grey (pending) or white (done) at alpha 1 over another 0.5 s.
        Sequence pSequence = DOTween.Sequence();
        pSequence.Append(itemRoot.GetChild(slot).GetComponent<Image>().DOFade(0, 0.5f));
        pSequence.AppendCallback(() =>
        {
            Image images = itemRoot.GetChild(slot).GetComponent<Image>();
            images.sprite = SpriteLocal;
            if (isDone)
            {
                images.DOColor(new Color(1, 1, 1, 1), 0.5f);
            }
            else
            {
                images.DOColor(new Color(0.3f, 0.3f, 0.3f, 1), 0.5f);
            }
        });
    }

    /// <summary>
    /// 当前组最后一个物体和完成按钮的显示
    /// </summary>
    /// <param name="itemName"></param>
    void overShowItem(string itemName, int slot)
    {
        Sprite SpriteLocal = Resources.Load("item" + GameManager.cur_level + "/" + itemName, typeof(Sprite)) as Sprite;
        if (SpriteLocal == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            SpriteLocal = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        Transform trLocal = itemRoot.GetChild(slot);
        trLocal.name = itemName;
        // Uses the same fade-and-swap sequence as changeShowItem but always ends at full white; it
        // is used for a group's final "GC" sprite.
        Sequence pSequence = DOTween.Sequence();
        pSequence.Append(itemRoot.GetChild(slot).GetComponent<Image>().DOFade(0, 0.5f));
        pSequence.AppendCallback(() =>
        {
            Image images = itemRoot.GetChild(slot).GetComponent<Image>();
            images.sprite = SpriteLocal;
            images.DOColor(new Color(1, 1, 1, 1), 0.5f);
        });
    }

    /// <summary>
    /// 道具面板打开固定事件所需面板并来回移动检测
    /// </summary>
    /// <param name="itemName"></param>
    /// <returns></returns>
    bool openOtherCheck(string itemName)
    {
        // Only the first entry that matches the clicked name and has not been opened yet is
        // handled; if none matches, false is returned and the click proceeds normally.
        for (int i = 0; i < openOtherOpItem.Length; i++)
        {
            if (itemName.Equals(openOtherOpItem[i]) && !otherOpControl[i])
            {
                GameObject go = openOtherOp[i];
                if (go != null)
                {
                    string saveKey = "";
                    baseGuizi g = go.GetComponent<baseGuizi>();
                    if (g != null)
                    {
                        // Panels that can close, or close with a button, get a pop-in: scale snaps
                        // to 0 and the image to transparent, then scale grows to 1 over 0.3 s with
                        // OutBack. When that tween is killed (DOTween kills it on completion by
                        // default), the image fades to alpha 0.6.
                        if (g.isCanClose || g.closeBtnClose)
                        {
                            // With closeBtnClose set, the panel's child named return is
                            // deactivated.
                            if (g.closeBtnClose)
                            {
                                Debug.Log(g.name);
                                g.transform.Find("return").gameObject.SetActive(false);
                            }
                            go.transform.DOScale(0, 0);
                            go.GetComponent<Image>().DOFade(0, 0);
                            go.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnKill(() =>
                             {
                                 go.GetComponent<Image>().DOFade(0.6f, 0.2f);
                             });
                        }
                        // saveKey stays empty when the panel has no baseGuizi, and then no open
                        // state is recorded.
                        saveKey = g.saveOpenInfoKey;//进行大气泡的就显示了
                        if (g.playAudio)
                        {
                            // An empty openVoice plays music/guizi; otherwise music/{openVoice} is
                            // played.
                            if (g.openVoice == "")
                            {
                                audioManager.GetInstance().PlaySoundEffect("music/guizi");
                            }
                            else
                            {
                                audioManager.GetInstance().PlaySoundEffect("music/" + g.openVoice);
                            }
                        }
                    }
                    if (!saveKey.Equals(""))
                    {
                        // The open state is stored under scene 0 for panels flagged
                        // isItemPanelShow, and otherwise under the current sceneInGame.
                        int scene = sceneInGame;
                        if (g.isItemPanelShow)
                        {
                            scene = 0;
                        }
                        SQLManager.GetInstance().ChangeOPState(saveKey, LevelInGame, scene, true);
                    }
                    go.gameObject.SetActive(true);
                }
                // The per-level flag is saved before returning, so after a reload Start marks this
                // entry as opened and the panel does not open again.
                SetOtherInfo("ItemOp" + GameManager.cur_level + openOtherOpItem[i], "true");
                otherOpControl[i] = true;
                // Returning true makes click stop without counting the item, so the player must
                // click it again. An isOverGet entry of true returns false, and the same click
                // also counts the item; a missing isOverGet entry behaves as false.
                if ((isOverGet.Length>i)&&isOverGet[i])
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 某一道具项被点击
    /// </summary>
    /// <param name="go"></param>
    void click(Transform go)
    {
        // Groups are tested in order 1, 2, 3, and a click is handled by the first group whose
        // current target has the clicked object's name. The loop tests don't use i, so each loop
        // acts as one test that is skipped when the list is empty.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < itemList1.Length; i++)
        {
            // count1 equal to the list length means group 1 is finished and never matches; the
            // same test keeps itemList1[count1] in range.
            if (count1 != itemList1.Length && itemList1[count1].Equals(go.name))//如果是第一组道具
            {
                // If the item opens a linked panel, the click ends here and the counter does not
                // advance.
                if (openOtherCheck(go.name))
                {
                    return;
                }
                // The guide page is chosen with the counter value from before the increment.
                if (count1< HelpPage1.Length)
                {
                    if (HelpPage1[count1]!=0)
                    {
                        GameManager.GetInstance().changeCurPage(HelpPage1[count1]);
                    }
                }
                // Example: with itemList1 {a, b, c} and count1 1, clicking b makes count1 2, slot
                // 0 fades to c in grey, and the progress saved for group 1 is c.
                count1++;
                if (count1 != itemList1.Length)//如果组还没有被完成
                {
                    changeShowItem(itemList1[count1], 0, false);
                    go.gameObject.SetActive(false);
                    saveValue();
                }
                else//如果组完成了，就显示最后一个道具项，以及显示完成按钮，并往后移动时间
                {
                    // On the last item, count1 equals the length, so the slot shows the last name
                    // with "GC" appended at full colour, and check is scheduled through
                    // timerManager with a delay of 1.
                    overShowItem(itemList1[count1 - 1] + "GC", 0);
                    go.gameObject.SetActive(false);
                    timerManager.GetInstance().addTimer(1, check);
                    saveValue();
                }
                return;
            }
        }
        // Group 2 follows the same steps on slot 1, using count2 and HelpPage2.
        for (int i = 0; i < itemList2.Length; i++)
        {
            if (count2 != itemList2.Length && itemList2[count2].Equals(go.name))
            {
                if (openOtherCheck(go.name))
                {
                    return;
                }
                if (count2 < HelpPage2.Length)
                {
                    if (HelpPage2[count2] != 0)
                    {
                        GameManager.GetInstance().changeCurPage(HelpPage2[count2]);
                    }
                }
                count2++;
                if (count2 != itemList2.Length)
                {
                    changeShowItem(itemList2[count2], 1, false);
                    go.gameObject.SetActive(false);
                    saveValue();
                }
                else
                {
                    overShowItem(itemList2[count2 - 1] + "GC", 1);
                    go.gameObject.SetActive(false);
                    timerManager.GetInstance().addTimer(1, check);
                    saveValue();
                }
                return;
            }
        }
        // Group 3 follows the same steps on slot 2, using count3 and HelpPage3.
        for (int i = 0; i < itemList3.Length; i++)
        {
            if (count3 != itemList3.Length && itemList3[count3].Equals(go.name))
            {
                if (openOtherCheck(go.name))
                {
                    return;
                }
                if (count3 < HelpPage3.Length)
                {
                    if (HelpPage3[count3] != 0)
                    {
                        GameManager.GetInstance().changeCurPage(HelpPage3[count3]);
                    }
                }
                count3++;
                if (count3 != itemList3.Length)
                {
                    changeShowItem(itemList3[count3], 2, false);
                    go.gameObject.SetActive(false);
                    saveValue();
                }
                else
                {
                    overShowItem(itemList3[count3 - 1] + "GC", 2);
                    go.gameObject.SetActive(false);
                    timerManager.GetInstance().addTimer(1, check);
                    saveValue();
                }
                return;
            }
        }
    }

    /// <summary>
    /// 存储每一次进度
    /// </summary>
    void saveValue()
    {
        // Builds the three-field string that Start parses, where each field is the group's current
        // target name or "WC" once the group is finished.
        string str = "";
        if (count1 != itemList1.Length)
        {
            str = itemList1[count1];
        }
        else
        {
            str = "WC";
        }
        // One group gives two empty trailing fields, for example "b,,"; two groups give "b,WC,"
        // with an empty third field.
        if (itemNum == 1)
        {
            str = str + ",,";
        }
        else if (itemNum >= 2)
        {
            if (count2 != itemList2.Length)
            {
                str = str + "," + itemList2[count2] + ",";
            }
            else
            {
                str = str + ",WC,";
            }
        }
        // The third field is written only with three groups, for example "b,WC,d".
        if (itemNum == 3)
        {
            if (count3 != itemList3.Length)
            {
                str = str + itemList3[count3];
            }
            else
            {
                str = str + "WC";
            }
        }
        SetOtherInfo("findItem" + GameManager.cur_level + save, str);
    }

    /// <summary>
    /// 道具组进度完成后检查时间是否完成
    /// </summary>
    void check(int ID, System.Object obj)
    {
        // A delayed check returns while any object in items is still active, so finishing one
        // group of several awards nothing; only a check that runs after every object is hidden
        // goes on.
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].gameObject.activeSelf)
            {
                return;
            }
        }
        // Two groups ending within a second leave two delayed checks; only the first gives.
        if (isGiven)
        {
            return;
        }
        isGiven = true;
        // At this point the slot names are the final "GC" names set by overShowItem. Slot 0 is
        // always awarded, slot 1 with two or three groups, and slot 2 only with three.
        toItem(itemRoot.GetChild(0).name);
        if (itemNum == 2)
        {
            toItem(itemRoot.GetChild(1).name);
        }
        if (itemNum == 3)
        {
            toItem(itemRoot.GetChild(1).name);
            toItem(itemRoot.GetChild(2).name);
        }
        OtherCheck();
    }

    /// <summary>
    /// 最后一组完成后显示最后一个物体，然后把它放到游戏画面上，同时存储
    /// </summary>
    /// <param name="itemName"></param>
    void toItem(string itemName)
    {
        // Finds the slot by the name overShowItem gave it and passes it to
        // gameSceneManager.getItem. The slot is then blanked: its sprite is cleared, it is faded
        // out, and it is renamed Image so a later lookup by the item name no longer finds it. The
        // acquisition is stored in SQLManager for the current LevelInGame.
        Transform tr = itemRoot.Find(itemName);
        gameSceneManager.instance.getItem(tr, itemName);
        tr.GetComponent<Image>().sprite = null;
        tr.GetComponent<Image>().DOFade(0, 0.01f);
        tr.name = "Image";
        SQLManager.GetInstance().ChangeGetItemState(itemName, LevelInGame, true);
    }

}
