/*
 * Shows the hint panel in a gold-based form: pages unlock for five gold each, and the page count
 * is fixed per level in Start. The current page is saved in PlayerPrefs under new_showPage{level}
 * after each move, and Start reopens that page. Moving back redraws the page with no unlock check,
 * while moving forward goes through showPage, which accepts global or level unlocks, else buys
 * with gold, else opens the store. The gold label follows GameManager's gold event from Start
 * until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// helpPanel.
/// </summary>
public class helpPanel_old : MonoBehaviour
{
    public static helpPanel_old instance;
    public Transform item1;
    public Transform return_btn;
    public Transform lastBtn;
    public Transform next_btn;
    public Transform jdRoot;
    public Transform root;

    private int cur_page;
    private int cur_level;
    private int maxPag;
    private Text pageInfoText;
    public Text myGold;
    public Transform FreeGoldBtn;
    /// <summary>
    /// Has an empty body, so calling it changes nothing.
    /// </summary>
    public static void changeCurPage(int page)
    {
    }
    //初始化help界面
    // Use this for initialization
    void Start()
    {
        // Marks a UI panel as shown; OnDestroy clears the flag again.
        PanelManager.isUiShow = true;
        instance = this;
        //设置初始化显示的页面

        cur_page = PlayerPrefs.GetInt("new_showPage" + GameManager.cur_level, 1);
        pageInfoText = transform.Find("root/infoText").GetComponent<Text>();
        EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(lastBtn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(next_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(FreeGoldBtn.gameObject, this.gameObject, "Click", "onClick");

        cur_level = GameManager.cur_level;
        upDataGoldShow();


        // Page counts are fixed per level: 90 for level 1 and 108 for level 2; any other level
        // keeps 0.
        if (cur_level == 1)
        {
            maxPag = 90;
        }
        if (cur_level == 2)
        {
            maxPag = 108;
        }
        initPage(cur_level, cur_page);

        // The saved page is clamped to 1..maxPag and the buttons set to match, e.g. a saved page
        // 120 on level 2 becomes 108 with only the back button shown.
        if (cur_page <= 1)//如果处于最左边
        {
            cur_page = 1;
            lastBtn.gameObject.SetActive(false);
            next_btn.gameObject.SetActive(true);
        }
        if (cur_page >= maxPag)//如果处于最右边
        {
            cur_page = maxPag;
            lastBtn.gameObject.SetActive(true);
            next_btn.gameObject.SetActive(false);
        }

        // Redraws after the clamps so the shown page and counter match the clamped index.
        initPage(cur_level, cur_page);
        // Follows the gold event, where the tip-based panels follow the tip event.
        GameManager.GetInstance().AddEvent_gold(upDataGoldShow);
    }

    void OnDestroy()
    {
        PanelManager.isUiShow = false;
        GameManager.GetInstance().DeleEvent_gold(upDataGoldShow);
    }

    public void upDataGoldShow()
    {
        myGold.text = "" + GameManager.GetInstance().getGoldCount();
    }
    //主界面上按钮动作
    public void Click(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform _obj = go.transform;
        //退出
        if (_obj == return_btn)
        {
            Destroy(this.gameObject);
        }
        //看广告
        else if (_obj == FreeGoldBtn)
        {
            GameManager.GetInstance().showSDPanel();
        }
        //上一页
        else if (_obj == lastBtn)
        {
            // Moving back needs no unlock check; the new index is saved, then clamped to 1 with
            // the back button hidden at the first page.
            cur_page -= 1;
            PlayerPrefs.SetInt("new_showPage" + GameManager.cur_level, cur_page);
            next_btn.gameObject.SetActive(true);
            if (cur_page <= 1) { cur_page = 1; initPage(cur_level, cur_page); lastBtn.gameObject.SetActive(false); }
            else initPage(cur_level, cur_page);
        }
        //下一页
        else if (_obj == next_btn)
        {
            // Forward steps go through showPage, which may spend gold; the index and the saved
            // page change only on success.
            if (showPage(cur_page + 1)) { cur_page += 1; PlayerPrefs.SetInt("new_showPage" + GameManager.cur_level, cur_page); lastBtn.gameObject.SetActive(true); }
            if (cur_page >= maxPag)
            {
                cur_page = maxPag;
                next_btn.gameObject.SetActive(false);
            }

        }

    }
    /// <summary>
    /// 购买一步
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    private bool buyPage(int page)
    {
        // A page costs five gold: with 12 gold the stored gold count becomes 7, the page's
        // Tips{page}_{level} flag is set and true is returned; with less than five nothing
        // changes.
        if (GameManager.GetInstance().getGoldCount() >= 5)
        {
            int goldCount = GameManager.GetInstance().getGoldCount() - 5;
            PlayerPrefs.SetInt("goldCount", goldCount);
            GameManager.GetInstance().addGold(goldCount);//eventSystem发送金币的数量变化
            PlayerPrefs.SetInt("Tips" + page + "_" + cur_level, 1);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否可以显示当前page
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    private bool showPage(int page)
    {
        // Global and level unlocks are checked before any gold is spent.
        if (GameManager.GetInstance().GetAllTip_allGame())//显示全部，直接防行
        {
            initPage(cur_level, page);
            return true;
        }
        if (GameManager.GetInstance().GetLevelTips(cur_level, page) || GameManager.GetInstance().GetAllTips(cur_level)) // 可以显示这一步
        {
            initPage(cur_level, page);
            return true;
        }

        if (buyPage(page))//成功购买一步
        {
            initPage(cur_level, page); return true;
        }
        GameManager.GetInstance().showStore();//不够 弹窗要求购买（[购买，取消]）

        return false;//购买失败
    }
    /// <summary>
    /// 初始化page
    /// </summary>
    /// <param name="level"></param>
    /// <param name="page"></param>
    private void initPage(int level, int page)
    {
        // The counter updates before the sprite load, which returns early when help/{level}/{page}
        // is missing.
        jdRoot.GetChild(0).GetComponent<Text>().text = page + "/" + maxPag + "";//显示页数
        Sprite _ui = Resources.Load("help/" + level + "/" + page, typeof(Sprite)) as Sprite;
        if (_ui == null) { print("没有找到资源"); return; }
        item1.GetComponent<Image>().sprite = _ui;
        item1.gameObject.SetActive(true);
        //显示文字
        pageInfoText.text = readTipData.getInfo(level, page).Replace("\\n", "\n");
    }


}
