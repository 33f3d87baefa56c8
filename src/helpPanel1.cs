/*
 * Shows the per-level hint panel in a variant whose page index, level and page count are static
 * and shared by every instance. changeCurPage marks a page as done both in GameManager's
 * hasOverPage list and in PlayerPrefs under PageOpOver{level}_{page}, fetching the page count
 * first when needed. Start resets the static count, begins at the first page not yet done and
 * opens it through showPage, which unlocks pages by global or level flags or by spending one tip.
 * When a page can't be paid for, this variant opens the store instead of the ad panel, and when
 * the first page fails it also destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// helpPanel.
/// </summary>
public class helpPanel1 : MonoBehaviour
{
    public static helpPanel1 instance;
    public Transform item1;
    public Transform return_btn;
    public Transform lastBtn;
    public Transform next_btn;
    public Transform jdRoot;
    public Transform root;

    /// <summary>
    /// Static, so these values outlive a destroyed panel and are shared with changeCurPage; Start
    /// resets them each time a panel opens.
    /// </summary>
    private static int cur_page;
    private static int cur_level;
    private static int maxPag = 0;
    private Text pageInfoText;
    public Text myGold;
    public Text text1;
    public Transform FreeGoldBtn;
    /// <summary>
    /// Can run with no panel open; page is 1-based and must be at most hasOverPage.Count, e.g. page
    /// 3 on level 1 sets element 2 and the key PageOpOver1_3.
    /// </summary>
    public static void changeCurPage(int page)
    {
        // initMaxPage runs setHaveOverPage when the page count is not yet known, before
        // hasOverPage is indexed.
        initMaxPage();
        GameManager.GetInstance().hasOverPage[page - 1] = true;
        print("PageOpOver" + GameManager.cur_level + "_" + page);
        PlayerPrefs.SetInt("PageOpOver" + GameManager.cur_level + "_" + page, 1);
    }
    /// <summary>
    /// Reads the saved page for the current level, defaulting to 1; Start does not use it.
    /// </summary>
    public static int GetCurPage()
    {
        return PlayerPrefs.GetInt("new_showPage" + GameManager.cur_level, 1);
    }
    /// <summary>
    /// 初始化最大页
    /// </summary>
    private static void initMaxPage()
    {
        // maxPag is static; Start sets it back to 0, so each panel counts the pages of its own
        // level.
        if (maxPag != 0) return;//已经设置过不进行二次计算
        maxPag = GameManager.GetInstance().setHelpMaxPage(GameManager.cur_level);
        GameManager.GetInstance().setHaveOverPage();
    }
    //初始化help界面
    // Use this for initialization
    void Start()
    {

        instance = this;
        text1 = transform.Find("root/myGold/Image/myGold (1)").GetComponent<Text>();
        text1.text = otherInfo.getInfo(334);
        pageInfoText = transform.Find("root/infoText").GetComponent<Text>();
		EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(lastBtn.gameObject, this.gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(next_btn.gameObject, this.gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(FreeGoldBtn.gameObject, this.gameObject, "Click", "onClick");

        cur_level = GameManager.cur_level;
        maxPag = 0;
        // cur_page starts at 1 and keeps that value when the scan below finds no unfinished page.
        cur_page = 1;

        // The page count is fetched before the scan, e.g. done flags [true, false] make the panel
        // open on page 2.
        initMaxPage();
        //获取当前page
        for (int i = 0; i < GameManager.GetInstance().hasOverPage.Count; i++)
        {
            if (!GameManager.GetInstance().hasOverPage[i])
            {
                cur_page = i + 1;
                break;
            }
        }
        // When the first page can be neither shown nor bought, the panel removes itself and opens
        // the store.
        if (!showPage(cur_page))
        {
            Destroy(this.gameObject);
            GameManager.GetInstance().showStore();
        }

        // Keeps the tip count label in step with GameManager; OnDestroy removes the subscription.
        GameManager.GetInstance().AddEvent_tip(upDataGoldShow);
        upDataGoldShow();
        //设置左右按钮显示与否
        if (cur_page <= 1)//如果处于最左边
        {
            // With one page both buttons end up hidden, since next is shown only when cur_page is
            // below maxPag.
            lastBtn.gameObject.SetActive(false);
            next_btn.gameObject.SetActive(cur_page < maxPag);
        }
        else if (cur_page >= maxPag)//如果处于最右边
        {
            lastBtn.gameObject.SetActive(true);
            next_btn.gameObject.SetActive(false);
        }
        else
        {
            lastBtn.gameObject.SetActive(true);
            next_btn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The static page state is left as is here and reset by the next Start.
    /// </summary>
    void OnDestroy()
    {
        PanelManager.isUiShow = false;
        GameManager.GetInstance().DeleEvent_tip(upDataGoldShow);
    }

    public void upDataGoldShow()
    {
        myGold.text = "" + GameManager.GetInstance().getTipsCount();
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
            // The index moves back only when showPage succeeds; the page is redrawn afterwards and
            // page 1 hides the back button.
            if (showPage(cur_page - 1)) { cur_page--; next_btn.gameObject.SetActive(true); }//每次加减后还要判断一次当前位置，刷新左右按钮
            if (cur_page <= 1) { cur_page = 1; initPage(cur_level, cur_page); lastBtn.gameObject.SetActive(false); }
            else initPage(cur_level, cur_page);
        }
        //下一页
        else if (_obj == next_btn)
        {
            // Forward steps mirror this, and at maxPag, e.g. page 4 of 4, the index is clamped and
            // the next button hidden.
            if (showPage(cur_page + 1)) { cur_page++; lastBtn.gameObject.SetActive(true); }//每次加减后还要判断一次当前位置，刷新左右按钮
            if (cur_page >= maxPag)
            {
                cur_page = maxPag;
                next_btn.gameObject.SetActive(false);
            }

        }

    }
    /// <summary>
    /// Spends one tip and saves Tips{page}_{level} as 1 so the page stays open later; with no tips
    /// it returns false and changes nothing.
    /// </summary>
    private bool buyPage(int page)
    {
        if (GameManager.GetInstance().getTipsCount() >= 1)
        {
            GameManager.GetInstance().ChangeTipsCount(-1);
            PlayerPrefs.SetInt("Tips" + page + "_" + cur_level, 1);
            GameManager.GetInstance().SetbuyPageCount();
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
        // Unlocked pages cost nothing; only a page with no global, page or level unlock reaches
        // buyPage.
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
            initPage(cur_level, page);
            return true;
        }
        GameManager.GetInstance().showStore();//不够 弹窗要求购买（[购买，取消]）
        return false;
    }
    /// <summary>
    /// 初始化page
    /// </summary>
    /// <param name="level"></param>
    /// <param name="page"></param>
    private void initPage(int level, int page)
    {
        // The counter is set first, so it changes even when help/{level}/{page} has no sprite; the
        // text below has literal backslash-n sequences turned into line breaks.
        jdRoot.GetChild(0).GetComponent<Text>().text = page + "/" + maxPag + "";//显示页数
        Sprite _ui = Resources.Load("help/" + level + "/" + page, typeof(Sprite)) as Sprite;
        if (_ui == null) { print("没有找到资源"); return; }
        item1.GetComponent<Image>().sprite = _ui;
        item1.gameObject.SetActive(true);
        //显示文字
        pageInfoText.text = readTipData.getInfo(level, page).Replace("\\n", "\n");
    }


}
