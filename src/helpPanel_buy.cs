/*
 * Pages through only the hint pages already bought for the current level, using
 * GameManager.buyPageCount as the list of real page numbers. The panel's index is a 1-based
 * position in that list, saved in PlayerPrefs under new_showPage_buy{level} so the panel reopens
 * where it was left. showPage always succeeds and just draws the page, so moving around here never
 * spends tips. initPage maps the position to the real page number before loading the image and
 * text.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// helpPanel.购买的help界面
/// </summary>
public class helpPanel_buy : MonoBehaviour
{
    public static helpPanel_buy instance;
    public Transform item1;
    public Transform return_btn;
    public Transform lastBtn;
    public Transform next_btn;
    public Transform jdRoot;
    public Transform root;

    /// <summary>
    /// Static and shared; Start reloads cur_page and maxPag each time a panel opens.
    /// </summary>
    private static int cur_page;
    private static int cur_level;
    private static int maxPag;
    private Text pageInfoText;
    public Transform FreeGoldBtn;


    /// <summary>
    /// Saves the position in the bought list, not the real page number.
    /// </summary>
    private void changeCurPage(int page)
    {
        PlayerPrefs.SetInt("new_showPage_buy" + GameManager.cur_level, page);
    }
    private int GetCurPage()
    {
        return PlayerPrefs.GetInt("new_showPage_buy" + GameManager.cur_level, 1);
    }
    /// <summary>
    /// 初始化最大页
    /// </summary>
    private static void initMaxPage()
    {
        // The count is the number of bought pages, e.g. a list [2, 5, 9] gives 3 positions.
        maxPag = GameManager.GetInstance().buyPageCount.Count;
    }
    //初始化help界面
    void Start()
    {
        instance = this;
        // Restores the saved position for this level, defaulting to 1.
        cur_page = GetCurPage();
        cur_level = GameManager.cur_level;
        pageInfoText = transform.Find("root/infoText").GetComponent<Text>();
        EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(lastBtn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(next_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(FreeGoldBtn.gameObject, this.gameObject, "Click", "onClick");

        initMaxPage();
        showPage(cur_page);

        // At the first position next is shown whatever the count; the maxPag check below then
        // hides both buttons when only one page was bought.
        if (cur_page <= 1)//如果处于最左边
        {
            lastBtn.gameObject.SetActive(false);
            next_btn.gameObject.SetActive(true);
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
        if (maxPag == 1)
        {
            lastBtn.gameObject.SetActive(false);
            next_btn.gameObject.SetActive(false);
        }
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
            // Each step also saves the new position, so the next panel opens there.
            if (showPage(cur_page - 1)) { cur_page--; changeCurPage(cur_page); next_btn.gameObject.SetActive(true); }//每次加减后还要判断一次当前位置，刷新左右按钮
            if (cur_page <= 1) { cur_page = 1; initPage(cur_level, cur_page); lastBtn.gameObject.SetActive(false); }
            else initPage(cur_level, cur_page);
        }
        //下一页
        else if (_obj == next_btn)
        {
            if (showPage(cur_page + 1)) { cur_page++; changeCurPage(cur_page); lastBtn.gameObject.SetActive(true); }//每次加减后还要判断一次当前位置，刷新左右按钮
            if (cur_page >= maxPag)
            {
                cur_page = maxPag;
                next_btn.gameObject.SetActive(false);
            }

        }
    }
    /// <summary>
    /// 是否可以显示当前page
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    private bool showPage(int page)
    {
        // No unlock check, because every listed page is already bought, so this always draws and
        // returns true.
        initPage(cur_level, page);
        return true;
    }
    /// <summary>
    /// 初始化page
    /// </summary>
    /// <param name="level"></param>
    /// <param name="page"></param>
    private void initPage(int level, int page)
    {
        jdRoot.GetChild(0).GetComponent<Text>().text = page + "/" + maxPag + "";//显示页数
        // Positions are 1-based and must lie within the list: with buyPageCount [2, 5, 9],
        // position 2 loads help/{level}/5 and the text for page 5.
        int pageIndex = GameManager.GetInstance().buyPageCount[page - 1];
        Sprite _ui = Resources.Load("help/" + level + "/" + pageIndex, typeof(Sprite)) as Sprite;
        if (_ui == null) { print("没有找到资源"); return; }
        item1.GetComponent<Image>().sprite = _ui;
        item1.gameObject.SetActive(true);
        //显示文字
        pageInfoText.text = readTipData.getInfo(level, pageIndex).Replace("\\n", "\n");
    }






}
