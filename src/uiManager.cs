/*
 * Runs the in-level HUD: it wires the on-screen buttons to one Click dispatcher, drives a
 * bottom-edge inventory bar of item slots, and opens item inspection panels. Awake finds child
 * transforms by path, registers every button, subscribes to GameManager tip and buy-page events
 * (removed in OnDestroy), and fills the counters. A one-second repeating timer alternately shows
 * and hides the video button. Acquired items fly from the scene into the bag through a chain of
 * tween callbacks (GetItem, onOver1, onOver2) before the scene manager is told. Slot transforms
 * are renamed to the item they hold, and "item" marks an empty slot, which selectItem and deleItem
 * depend on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class uiManager : MonoBehaviour
{
    ArrayList DontDestoryInventoryItems = new ArrayList();
    /// <summary>
    /// Names of held items in bag order. deleItem repaints the first slots from this list, so its
    /// order is the slot order.
    /// </summary>
    public ArrayList itemListName = new ArrayList();

    Transform btn_help;
    Transform btn_home;
    Transform btn_dianzan;
    Transform btn_moreGame;

    public Transform btn_task;
    Transform Gold;
    public Transform btn_store;

    Transform itemRoot;
    Transform itemRootShow;

    Transform Magnifier;
    Transform itemClone;

    Transform addGoldRoot;

    /// <summary>
    /// Set in Awake to the most recently woken instance and exposed to other scripts.
    /// </summary>
    public static uiManager instance;
    public int itemCount = 0;
    bool isShowSetting;
    float showTime;

    Transform setting_btn;
    Transform root;

    Transform vedio_btn;
    Transform removeAD_btn;
    Transform root2;

    Transform voice_btn;

    public Transform go_homeBtn;
    Transform shouHui_btn;
    Transform huiquBtn;
    Transform chenjiu_btn;

    public Transform adBG;
    public Transform removeAD_btn2;
    public Transform lookBuyPage;
    public Text showTipsCount;
    public Text showBuyPageCountText;

    /// <summary>
    /// Both counts are in seconds, because showTimer and hideTimer each tick once per second.
    /// </summary>
    public int showAdBtnTime = 60;
    public int hideAdBtnTime = 60;


    /// <summary>
    /// Maps an item key to a string list whose first entry is the panel prefab name that
    /// showItemPanel loads.
    /// </summary>
    private Dictionary<string, List<string>> showObjNameList;
    public GameObject showOBJ1;
    public GameObject showOBJ2;
    public GameObject showOBJ3;
    public GameObject showOBJ4;
    public GameObject showOBJ5;
    public GameObject showOBJ6;
    public GameObject showOBJ7;
    public GameObject showOBJ8;
    public GameObject showOBJ9;
    public GameObject showOBJ10;
    public GameObject zhiOBJ;
    public GameObject zhi1OBJ;
    public GameObject showOBJ11;
    public GameObject showOBJ12;
    public GameObject showOBJ13;
    public GameObject showOBJ14;
    public GameObject showOBJ15;
    public GameObject showOBJ16;

    public GameObject commonOBJ1;
    public GameObject commonOBJ2;
    public GameObject commonOBJ3;
    public GameObject commonOBJ4;

    /// <summary>
    /// Cache of opened inspection panels keyed by item name or "Event_zhi". A null value means not
    /// loaded yet; showItemPanel only handles names that are keys here.
    /// </summary>
    public Dictionary<string, GameObject> allShowObj = new Dictionary<string, GameObject>();

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so this must run only once per instance; Awake is
    /// its only caller here.
    /// </summary>
    void initShowItemOBJ()
    {
        showObjNameList = new Dictionary<string, List<string>>();
        showObjNameList.Add("g13_qianbao", new List<string>() { "Event_g13_qianbao", "1", "1" });
        showObjNameList.Add("g8_mingdan", new List<string>() { "Event_g8_mingdan", "1", "1" });
        showObjNameList.Add("g9_anmianyao", new List<string>() { "Event_g9_anmianyao", "1", "1" });
        foreach (string itemName in showObjNameList.Keys)
        {
            // Each shown entry has three strings, so the third is overwritten with the current
            // level as text, for example "3" on level 3.
            if (showObjNameList[itemName].Count == 3)
            {
                showObjNameList[itemName][2] = GameManager.cur_level + "";
            }
            else
            {
                // A list of any other length is registered only on level 1.
                if (GameManager.cur_level != 1)
                    continue;
            }
            allShowObj.Add(itemName, null);
        }
        // The generic panel key is always registered, so showLookNorItem can index it without a
        // key check.
        allShowObj.Add("Event_zhi", null);
    }
    public Transform beibao;
    public Transform openBeibao;
    /// <summary>
    /// 最右顶方为(641,10.475)
    /// </summary>
    public enum itemRootState
    {
        最右,
        右下角
    }
    /// <summary>
    /// Private and not serialized, so nothing in this class assigns it and Awake takes the first
    /// case.
    /// </summary>
    private itemRootState _item_State;
    /// <summary>
    /// Local positions the inventory bar tweens to when hidden and when shown; the second case
    /// leaves both at zero.
    /// </summary>
    Vector2 itemRootHeidPos;
    Vector2 itemRootShowPos;
    void Awake()
    {
        // In the first case the bar slides 153.23 units on x, from 641 hidden to 487.77 shown, at
        // a fixed y.
        switch (_item_State)
        {
            case itemRootState.最右:
                itemRootHeidPos = new Vector2(641, 10.475f);
                itemRootShowPos = new Vector2(487.77f, 10.475f);
                break;
            case itemRootState.右下角:
                break;
            default:
                break;
        }
        initShowItemOBJ();
        instance = this;
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");
        setting_btn = transform.Find("Button_setting");

        btn_help = transform.Find("Button_help");
        adBG = transform.Find("adBG");
        btn_home = transform.Find("mask/root/Button_home");
        btn_dianzan = transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");
        shouHui_btn = transform.Find("mask/root/shouqi");
        btn_task = transform.Find("Button_task");

        itemRoot = transform.Find("itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("itemRoot");
        huiquBtn = itemRootShow.Find("huiqu");
        chenjiu_btn = transform.Find("mask/root2/chenjiu");
        itemClone = transform.Find("item");

        lookBtn = transform.Find("look");
        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");
        removeAD_btn2 = transform.Find("Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");

        // Every button routes to the single Click method, which tells them apart by reference.
        NewEventInterface.AddOnEvent(lookBtn, Click);
        NewEventInterface.AddOnEvent(chenjiu_btn, Click);
        NewEventInterface.AddOnEvent(shouHui_btn, Click);
        NewEventInterface.AddOnEvent(btn_help, Click);
        NewEventInterface.AddOnEvent(btn_home, Click);
        NewEventInterface.AddOnEvent(btn_dianzan, Click);
        NewEventInterface.AddOnEvent(btn_moreGame, Click);
        NewEventInterface.AddOnEvent(addGoldRoot, Click);
        NewEventInterface.AddOnEvent(setting_btn, Click);
        NewEventInterface.AddOnEvent(vedio_btn, Click);
        NewEventInterface.AddOnEvent(removeAD_btn, Click);
        NewEventInterface.AddOnEvent(removeAD_btn2, Click);
        NewEventInterface.AddOnEvent(voice_btn, Click);
        // beibao, openBeibao, btn_store and go_homeBtn are not looked up here, so they must be set
        // before Awake runs.
        NewEventInterface.AddOnEvent(beibao, Click);
        NewEventInterface.AddOnEvent(openBeibao, Click);
        NewEventInterface.AddOnEvent(huiquBtn, Click);
        NewEventInterface.AddOnEvent(btn_task, Click);
        NewEventInterface.AddOnEvent(btn_store, Click);
        NewEventInterface.AddOnEvent(go_homeBtn, Click);
        lookBuyPage = transform.Find("Button_buyhelp");
        NewEventInterface.AddOnEvent(lookBuyPage, Click);

        isShowSetting = true;
        itemCount = 0;
        // Update hides the setting panels when this reaches 10, so starting at 8.5 gives about 1.5
        // seconds before they slide away.
        showTime = 8.5f;
        transform.Find("mask/root/Button_Gold/Text").GetComponent<Text>().text = "X" + GameManager.GetInstance().getGoldCount();
        // Level 0 hides the setting, help and video controls, and Update skips this level as well.
        if (GameManager.cur_level == 0)
        {
            setting_btn.gameObject.SetActive(false);
            root.gameObject.SetActive(false);
            root2.gameObject.SetActive(false);
            btn_help.gameObject.SetActive(false);
            transform.Find("Button_vedio").gameObject.SetActive(false);
        }
        if (GameManager.cur_level == 1)
        {
            // When the key is absent the default 300 is returned, so "time" stays hidden until
            // some other value is stored.
            if (PlayerPrefs.GetInt("g1_showDJS", 300) != 300)
                transform.Find("time").gameObject.SetActive(true);
        }
        // Both listeners are removed in OnDestroy so GameManager never holds a dead callback.
        GameManager.GetInstance().AddEvent_tip(upDataTipsShow);
        GameManager.GetInstance().AddEvent_buyPage(upDatabuyPageShow);
        GameManager.GetInstance().setHaveOverPage();
        GameManager.GetInstance().SetbuyPageCount();
        upDataTipsShow();
    }
    /// <summary>
    /// Seconds counter shared by showTimer and hideTimer; each resets it when it hands over to the
    /// other.
    /// </summary>
    private int nowTime;
    void Start()
    {
        InvokeRepeating("showTimer", 0, 1);
    }
    void OnDestroy()
    {
        GameManager.GetInstance().DeleEvent_tip(upDataTipsShow);
        GameManager.GetInstance().DeleEvent_buyPage(upDatabuyPageShow);
    }
    /// <summary>
    /// Counts seconds while the video button is hidden. After showAdBtnTime, if no video is ready,
    /// the count keeps rising and readiness is checked again every second.
    /// </summary>
    void showTimer()
    {
        nowTime++;
        if (nowTime >= showAdBtnTime)
        {
            if (VivoSdkManager.Instance.IsVideoReady)
            {
                nowTime = 0;
                // CancelInvoke with no argument stops every Invoke on this component, which ends
                // the showTimer loop before hideTimer starts.
                CancelInvoke();
                vedio_btn.gameObject.SetActive(true);
                InvokeRepeating("hideTimer", 0, 1);
            }
        }        
    }
    /// <summary>
    /// Counts seconds while the button is shown; at hideAdBtnTime (60) it calls resetVedioBtn.
    /// </summary>
    void hideTimer()
    {
        nowTime++;
        if(nowTime==hideAdBtnTime)
        {
            resetVedioBtn();
        }
    }
    /// <summary>
    /// Also called on click, so the button hides at once and the 60-second hidden wait starts
    /// again.
    /// </summary>
    void resetVedioBtn()
    {
        CancelInvoke();
        nowTime = 0;
        // Plays the button's tween in reverse, then deactivates it only after the tween's duration
        // so the exit animation is visible.
        vedio_btn.GetComponent<DOTweenAnimation>().DOPlayBackwards();
        DOTween.Sequence().AppendInterval(vedio_btn.GetComponent<DOTweenAnimation>().duration).AppendCallback(() =>
        {
            vedio_btn.gameObject.SetActive(false);
        });
        InvokeRepeating("showTimer", 0, 1);
    }
    /// <summary>
    /// 改变文本的值
    /// </summary>
    public void upDataTipsShow()
    {
        showTipsCount.text = "" + GameManager.GetInstance().getTipsCount();
    }
    public void upDatabuyPageShow()
    {
        showBuyPageCountText.text = "" + GameManager.GetInstance().buyPageCount.Count;
    }
    public void HeidADBG()
    {
        removeAD_btn2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Auto-hides the setting panels once. Only Awake sets isShowSetting true, so the countdown
    /// does not repeat after hideSetting.
    /// </summary>
    void Update()
    {
        if (GameManager.cur_level == 122||GameManager.cur_level==0)
        {
            return;
        }
        if (isShowSetting)
        {
            // Clicking the like button or the gold button sets showTime to 0, which gives another
            // 10 seconds.
            showTime += Time.deltaTime;
            if (showTime >= 10)
            {
                hideSetting();
            }
        }
    }

    /// <summary>
    /// 隐藏收纳按钮
    /// </summary>
    void hideSetting()
    {
        isShowSetting = false;
        showTime = 0;
        // root slides to x -550 and root2 to y 388 over 0.5 s; when the root tween is killed or
        // completes, showBtn reactivates the gear.
        root.DOLocalMoveX(-550, 0.5f).OnKill(showBtn);
        root2.DOLocalMoveY(388, 0.5f);
    }

    /// <summary>
    /// 显示小齿轮
    /// </summary>
    void showBtn()
    {
        setting_btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Dispatcher for every registered button. The common click sound plays before any branch runs,
    /// so it plays even when a branch returns early.
    /// </summary>
    public void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help)
        {
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home || tr == go_homeBtn)
        {
            // Level 122 also makes Update stop counting while the loading scene prepares "office".
            GameManager.cur_level = 122;
            GameManager.wantGoToSceneName = "office";
            Application.LoadLevelAsync("loading");
        }
        else if (tr == btn_dianzan)
        {
            showTime = 0;
            GameManager.GetInstance().goToPJ();
        }
        else if (tr == btn_moreGame)
        {
            GameManager.GetInstance().moGame();
        }
        else if (tr == removeAD_btn || tr == btn_store)
        {
            GameManager.GetInstance().showAdPanel();
        }
        else if (tr == removeAD_btn2)
        {
            GameManager.BuyAD();
        }
        else if (tr == beibao || tr == huiquBtn || tr == openBeibao)
        {
            showInventory();
        }
        else if (tr == addGoldRoot)
        {
            showTime = 0;
            GameManager.GetInstance().showStore();
        }
        else if (tr == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
        }
        else if (tr == setting_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/setingPanel", transform);
        }
        else if (tr == vedio_btn)
        {
            GameManager.GetInstance().showSDPanel();
            resetVedioBtn();
        }
        else if (tr == shouHui_btn)
        {
            hideSetting();
        }
        else if (tr == lookBtn)
        {
            // The look button acts only when the scene manager reports a selected object, and it
            // passes that object's name to showLookItem.
            if (gameSceneManager.instance.GetSelectOBJ())
            {
                showLookItem(gameSceneManager.instance.GetSelectOBJ().name);
            }
        }
        else if (tr == chenjiu_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/CJPanel", transform);
        }
        else if (tr == btn_task)
        {
            // Child "1" is shown and child "2" hidden on the task button before the task panel
            // loads.
            btn_task.Find("1").gameObject.SetActive(true);
            btn_task.Find("2").gameObject.SetActive(false);
            PanelManager.GetInstance().LoadOther("Prefabs/public/taskPanel", transform);
        }
        else if (tr == lookBuyPage)
        {
            // With no buy pages recorded, a message is shown instead and the help panel is not
            // loaded.
            if (GameManager.GetInstance().buyPageCount.Count == 0)
            {
                GameManager.GetInstance().showMessage(otherInfo.getInfo(26), otherInfo.getInfo(335), null);
                return;
            }
            PanelManager.GetInstance().LoadOther("help/helpPanel_buy", transform);
        }
    }

    #region 物品栏工具
    /// <summary>
    /// Only acts if the bar is showing; heid1 deactivates it after the 0.5 s slide.
    /// </summary>
    public void heidInventory()
    {
        if (itemRootShow.gameObject.activeSelf)
        {
            lookBtn.gameObject.SetActive(false);
            itemRootShow.DOLocalMove(itemRootHeidPos, 0.5f).OnKill(heid1);
        }
    }
    /// <summary>
    /// Toggles the bar: if shown it slides out like heidInventory, otherwise it activates first so
    /// the slide in is visible.
    /// </summary>
    public void showInventory()
    {
        if (itemRootShow.gameObject.activeSelf)
        {
            lookBtn.gameObject.SetActive(false);
            itemRootShow.DOLocalMove(itemRootHeidPos, 0.5f).OnKill(heid1);
        }
        else
        {
            itemRootShow.gameObject.SetActive(true);
            itemRootShow.DOLocalMove(itemRootShowPos, 0.5f).OnKill(show1);
        }
    }
    void heid1()
    {
        itemRootShow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs when the slide in ends and brings back the look button only if something is still
    /// selected.
    /// </summary>
    void show1()
    {
        if (gameSceneManager.instance.GetSelectOBJ())
        {
            lookBtn.gameObject.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// 删除所有道具栏位置的道具
    /// </summary>
    void deleImage()
    {
        // Returns every slot to the empty state: icon and highlight off, click listeners removed,
        // and name set back to "item".
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform temp = itemRoot.GetChild(i);
            temp.Find("daoju").gameObject.SetActive(false);
            temp.Find("Image_jihuo").gameObject.SetActive(false);

            temp.GetComponent<Button>().onClick.RemoveAllListeners();
            temp.name = "item";
        }
    }
    /// <summary>
    /// Number of slots that exist before any cloning, and the minimum width of the bar in slots.
    /// </summary>
    int bagStartCount = 5;

    #region 道具栏
    /// <summary>
    /// Fills the next slot. The first five items reuse existing children at index itemCount - 1;
    /// the sixth and later clone the hidden itemClone template.
    /// </summary>
    public void initAddItem(string itemName)
    {
        itemCount++;
        itemListName.Add(itemName);
        Transform item;        //查询道具
        if (itemCount <= bagStartCount)
        {
            item = itemRoot.GetChild(itemCount - 1);
        }
        else
        {
            item = Instantiate(itemClone);
            item.SetParent(itemRoot, false);
            item.gameObject.SetActive(true);
        }
        // Icon lookup order is itemLan, wpl, the current level's item folder, the level 1 item
        // folder, then "default".
        Sprite icon = Resources.Load("itemLan/" + itemName, typeof(Sprite)) as Sprite;

        if (icon == null)
        {
            icon = Resources.Load("wpl/" + itemName, typeof(Sprite)) as Sprite;
        }

        if (icon == null)
        {
            icon = Resources.Load("item" + GameManager.cur_level + "/" + itemName, typeof(Sprite)) as Sprite;
        }
        if (icon == null)//加载第一关的图
        {
            icon = Resources.Load("item" + 1 + "/" + itemName, typeof(Sprite)) as Sprite;
        }

        if (icon == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            icon = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        // Naming the slot after the item is how selectItem and deleItem find it later.
        item.name = itemName;
        GameObject temp = item.Find("daoju").gameObject;
        temp.GetComponent<Image>().sprite = icon;
        NewEventInterface.AddOnEvent(item, selectItem, "ButtononClick");
        temp.SetActive(true);
        int itemNum = 0;
        // The bar is 115 units per slot and never narrower than five slots: 3 items give 575, 7
        // items in 7 children give 805.
        if (itemRoot.childCount < bagStartCount+1)
        {
            itemNum = bagStartCount;

        }
        else
        {
            itemNum = itemCount;
        }
        print(itemNum + "-----------asdasd");
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(115 * itemNum, itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// 添加道具
    /// </summary>
    public void addItem(string itemName)
    {
        initAddItem(itemName);
    }

    /// <summary>
    /// 删除道具
    /// </summary>
    public void deleItem(string itemName)
    {
        // Ignored unless the name is held and SQLManager reports the use succeeded; otherwise the
        // count and the slots are left alone.
        if (!itemListName.Contains(itemName))
        {
            print("没有该道具--" + itemName);
            return;
        }
        bool isUsed = SQLManager.GetInstance().UseItem(itemName);

        if (!isUsed)
        {
            return;
        }
        itemCount--;
        itemListName.Remove(itemName);
        // With at most five children the slots are fixed, so all are cleared and the remaining
        // names are repainted in order, closing the gap. For example, removing the second of
        // [a,b,c] repaints a and c into slots 0 and 1.
        if (itemRoot.childCount < bagStartCount+1)
        {
            deleImage();
            for (int i = 0; i < itemListName.Count; i++)
            {
                addItem1((string)itemListName[i], i);
            }
        }
        else
        {
            // With cloned slots the matching child is removed outright. DestroyImmediate makes
            // childCount drop before the width check below. ArrayList.Remove above removed only
            // the first matching name.
            for (int i = 0; i < itemRoot.childCount; i++)
            {
                if (itemRoot.GetChild(i).name == itemName)
                {
                    DestroyImmediate(itemRoot.GetChild(i).gameObject);
                    break;
                }
            }
        }
        int itemNum = 0;
        // Once back to five slots, the scroll content is also moved to x 0 so no empty space stays
        // in view.
        if (itemRoot.childCount < bagStartCount+1)
        {
            itemNum = bagStartCount;
            itemRoot.localPosition = new Vector3(0, itemRoot.localPosition.y, 0);
        }
        else
        {
            itemNum = itemCount;
        }
        print(itemNum + "-----------asdasd");
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(115 * itemNum, itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta.y);
        heidLookItem();
    }

    /// <summary>
    /// Repaints the slot at index with the same icon lookup and event registration as initAddItem,
    /// but leaves itemCount and itemListName unchanged.
    /// </summary>
    void addItem1(string itemName, int index)
    {
        Transform item;        //查询道具
        if (index < bagStartCount)
        {
            item = itemRoot.GetChild(index);
        }
        else
        {
            if (itemRoot.GetChild(index) == null)
            {
                item = Instantiate(itemClone);
                item.SetParent(itemRoot, false);
                item.gameObject.SetActive(true);
            }
            else
            {
                item = itemRoot.GetChild(index);
            }
        }

        Sprite icon = Resources.Load("itemLan/" + itemName, typeof(Sprite)) as Sprite;

        if (icon == null)
        {
            icon = Resources.Load("wpl/" + itemName, typeof(Sprite)) as Sprite;
        }

        if (icon == null)
        {
            icon = Resources.Load("item" + GameManager.cur_level + "/" + itemName, typeof(Sprite)) as Sprite;
        }
        if (icon == null)//加载第一关的图
        {
            icon = Resources.Load("item" + 1 + "/" + itemName, typeof(Sprite)) as Sprite;
        }

        if (icon == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            icon = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        item.name = itemName;
        GameObject temp = item.Find("daoju").gameObject;
        temp.GetComponent<Image>().sprite = icon;
        NewEventInterface.AddOnEvent(item, selectItem, "ButtononClick");
        temp.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the bar with item_count empty cloned slots and sets the width from item_count, with
    /// a minimum of five slots.
    /// </summary>
    public void initItemRoot(int item_count)
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Destroy(itemRoot.GetChild(i).gameObject);
        }
        int itemNum = 0;
        if (item_count < bagStartCount + 1)
        {
            itemNum = bagStartCount;
        }
        else
        {
            itemNum = item_count;
        }
        for (int i = 0; i < item_count; i++)
        {
            Transform temp = Instantiate(itemClone);
            temp.SetParent(itemRoot, false);
            temp.gameObject.SetActive(true);
        }
        print(itemNum + "-----------asdasd");
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(115 * itemNum, itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Turns off the highlight on every slot.
    /// </summary>
    public void clearSeleObj(GameObject go)
    {
        int _icount = itemRoot.childCount;
        for (int i = 0; i < _icount; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 单击背包的道具
    /// </summary>
    public void selectItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        // Clears every highlight first, so at most one slot is highlighted afterwards.
        int _icount = itemRoot.childCount;
        for (int i = 0; i < _icount; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
        if (tr != null)
        {
            tr.Find("Image_jihuo").gameObject.SetActive(true);
            // A slot still named "item" is empty, so selection is cleared in the scene and the
            // look button hidden.
            if (tr.name == "item")
            {
                tr.Find("Image_jihuo").gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
                lookBtn.gameObject.SetActive(false);
                return;
            }
        }

        // A filled slot passes its GameObject to the scene manager as the selection and shows its
        // name as text.
        gameSceneManager.instance.onSelectItem(tr.gameObject);
        lookBtn.gameObject.SetActive(true);
        ShowText.instance.showText(tr.name);
    }
    #endregion

    #region 道具获得
    /// <summary>
    /// 获得道具
    /// </summary>
    public void GetItem(Transform item, string itemName, int useTimes = 1)
    {
        // The item is recorded in SQL with a count of 1 before any animation, so the record exists
        // even while the fly-in tween runs.
        SQLManager.GetInstance().AddItem(itemName, 1, useTimes);
        // Without a source transform there is nothing to animate, so the scene manager is told at
        // once.
        if (item == null)
        {
            gameSceneManager.instance.getItem(itemName);
            return;
        }
        
        // A clone is animated, so the source object in the scene is left as it was.
        GameObject temp = Instantiate(item.gameObject, item.position, item.rotation, item.parent);
        item = temp.transform;
        // Passing true keeps the world position, so the clone starts where the source was and then
        // tweens to the centre of this UI.
        item.SetParent(transform, true);
        item.gameObject.SetActive(true);
        item.GetComponent<Image>().material = null;
        item.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
        // Scale to 2 over 0.5 s; the OnKill callback starts the second stage when that tween ends.
        item.DOScale(2, 0.5f).OnKill(delegate
        {
            onOver1(item, itemName);
        });

    }
    /// <summary>
    /// Shrinks the clone to 0 while moving it toward the bag over the same 0.5 s; when the shrink
    /// ends, onOver2 finishes.
    /// </summary>
    void onOver1(Transform item, string itemName)
    {
        item.DOScale(0, 0.5f).OnKill(delegate
        {
            onOver2(item, itemName);
        });
        // With the bar open the clone aims at slot itemCount, counted left from beibao in 115-unit
        // steps; with it closed it aims at beibao itself.
        if (itemRootShow.gameObject.activeSelf)
        {
            if (itemCount < bagStartCount)
            {
                // For itemCount 2 the target x is beibao.x - 115 * (5 - 1 - 2), that is 230 units
                // left of beibao. For itemCount 4 it is beibao.x.
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x - 115 * (bagStartCount - 1 - itemCount), beibao.transform.localPosition.y), 0.5f);
            }
            else
            {
                // Once five or more items are held, the clone goes to beibao's x at a fixed y of
                // -163.
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, -163, 0), 0.5f);
            }
        }
        else
            item.DOLocalMove(beibao.transform.localPosition, 0.5f);
    }
    /// <summary>
    /// The scene manager is told about the item only after the animation ends, then the clone is
    /// destroyed.
    /// </summary>
    void onOver2(Transform item, string itemName)
    {
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);

    }
    #endregion

    #region 探索显示功能

    /// <summary>
    /// Looked up by path in Awake and shown only while a bag item is selected.
    /// </summary>
    public Transform lookBtn;
    /// <summary>
    /// Names that have no key in allShowObj fall back to the generic panel.
    /// </summary>
    void showLookItem(string name)
    {
        if (!showItemPanel(name))
        {
            showLookNorItem();
            return;
        }
    }

    public void heidLookItem()
    {
        if (lookBtn.gameObject.activeSelf)
            lookBtn.gameObject.SetActive(false);
    }


    /// <summary>
    /// Shows the shared generic inspection panel, loading it only the first time and reusing the
    /// cached instance afterwards.
    /// </summary>
    void showLookNorItem()/*日常*/
    {
        // Other open cached panels are closed first; the generic panel is passed so it is not
        // closed itself.
        closeItemPanel(allShowObj["Event_zhi"]);
        var _show = allShowObj["Event_zhi"];
        // Unity's null check also treats a destroyed panel as missing, so a destroyed cache entry
        // is loaded again.
        if (_show && _show.gameObject.activeSelf)
        {
            _show.SendMessage("show");
            return;
        }
        // The loaded panel is cached before "show" is sent, so the next call reuses it.
        _show = PanelManager.GetInstance().Load("", "Event_zhi", false, true);
        allShowObj["Event_zhi"] = _show;
        _show.SendMessage("show");
    }
    /// <summary>
    /// Names containing "_zhi" go to the generic panel, except those containing "g1_bolipian",
    /// which get their own panel.
    /// </summary>
    void hasEvent(string name)
    {
        if (name.Contains("_zhi") && !name.Contains("g1_bolipian"))
        {
            showLookNorItem();
        }
        else
        {
            showItemPanel(name);
        }
    }

    /// <summary>
    /// Returns false only when the name has no key in allShowObj. Otherwise it closes the other
    /// panels and reuses or loads this one.
    /// </summary>
    bool showItemPanel(string name)
    {
        if (allShowObj.ContainsKey(name))/*他们功能都一样*/
        {
            closeItemPanel(allShowObj[name]);
            var panel = allShowObj[name];
            // An already open panel is left as it is and reported as shown.
            if (panel && panel.gameObject.activeSelf)
            {
                return true;
            }
            //根据prefabs的名字动态加载对应预设体
            panel = gameSceneManager.instance.showPanel(showObjNameList[name][0], false, true);
            // The shared common/itemName child is added only once per panel, found by its name,
            // and its EventItemShow.show is called when it is created.
            if (panel.transform.Find("itemName") == null)
            {
                GameObject temp = GameObject.Instantiate(Resources.Load("common/itemName") as GameObject);
                temp.name = "itemName";
                temp.transform.SetParent(panel.transform, false);
                temp.GetComponent<EventItemShow>().show();
            }
            allShowObj[name] = panel;
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Calls lastPanel(false, false) once for each open cached panel other than selfobj, so two
    /// other open panels give two calls.
    /// </summary>
    void closeItemPanel(GameObject selfobj)
    {
        foreach (string itemName in allShowObj.Keys)
        {
            var go = allShowObj[itemName];
            if (go && go.gameObject.activeSelf)
            {
                if (go != selfobj)
                    gameSceneManager.instance.lastPanel(false, false);
            }
        }
    }

    /// <summary>
    /// Same close step as closeItemPanel, but it checks only zhiOBJ.
    /// </summary>
    void closePanel(GameObject selfobj)
    {
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf)
        {
            if (selfobj != zhiOBJ)
                gameSceneManager.instance.lastPanel(false, false);
        }
    }
    #endregion
}
