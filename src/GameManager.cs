/*
 * Acts as the game's persistent hub for level flow, help pages, gold and tips, and UI panels, and
 * keeps nearly all progress in PlayerPrefs under string keys built from level and page numbers.
 * GetInstance lazily creates a single GameManager on its own GameObject, and Start keeps it across
 * scene loads. Level changes go through loadLevel, passLevel or goHome, which set the static
 * cur_level and load the "loading" scene; loadOver is then expected to run once that scene has
 * loaded. Gold and tip counts are changed through methods that write PlayerPrefs and then fire the
 * matching delegate, so registered UI can refresh. Popup panels are kept in static fields, and
 * most show methods load a panel only while its field is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameTool;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static panel references are shared by every instance and survive scene loads, so a panel
    /// that is destroyed elsewhere must have its field set back to null before it can be shown
    /// again.
    /// </summary>
    public static GameObject helpPanelOBJ;
    public static GameObject waitingPanel;
    public static GameObject talkPanelOBJ;
    public static GameObject SelePanelOBJ;
    public static GameObject tipPanelOBJ;
    public static GameObject tipPanelNewOBJ;
    public static GameObject NoNetPanelOBJ;
    public static GameObject messageShowObj;
    /// <summary>
    /// Set to false here; no method in this class changes it.
    /// </summary>
    public static bool storeInitOk = false;
    public static Transform xiaoGameTR;
    /// <summary>
    /// These delegate types take no arguments, so listeners re-read the value they care about, for
    /// example through getGoldCount or getTipsCount.
    /// </summary>
    public delegate void BuyPageCountChange();
    public delegate void GoldChangeCall();
    public delegate void TipsCountChange();
    public delegate void talkOverCallback();
    /// <summary>
    /// A timer id, where 0 means no timer is running; levelGameScene cancels it and resets it to 0.
    /// </summary>
    int TimerID;
    /// <summary>
    /// Holds the id of the connectivity timer started in Start, so showNoNetPanel can cancel it
    /// after the panel has been shown once.
    /// </summary>
    int NetTimeId;
    GameObject UpdataSJ;
    /// <summary>
    /// Filled only by GetInstance, so a GameManager already placed in a scene is not returned
    /// unless GetInstance created it.
    /// </summary>
    private static GameManager instance = null;
    public static string GameID = "628";
    public static bool isDbug = true;
    public static string xiaoGame = "";
    public static string ADConfigURL = "http://203.0.113.10/ad_config/";
    public static int showADTimes = 240;
    public static string MoreGameURL = "http://203.0.113.10/android_google_1/";
    public static string updataURL = "http://203.0.113.10/android_updata/";
    public static string updata_apkURL = "";
    public static bool isChinaAPP = false;
    public static bool showGoToGameBtn=true;
    /// <summary>
    /// When true, Start returns before the connectivity timer and location lookup, and loadOver
    /// shows no ads.
    /// </summary>
    public static bool 是否是审核包 = false;
    public static bool 是否开启选关= false;
    /// <summary>
    /// The level in memory; loadLevel also saves it under "curLevel", but goHome and returnToHome
    /// change only this field.
    /// </summary>
    public static int cur_level = 1;
    public static int Max_level = 19;
    /// <summary>
    /// 转场动画时间
    /// </summary>
    public static float sceneAnimTime = 0.6f;
    /// <summary>
    /// Not read by any method here; the scene stored per level is handled by GetCurScene and
    /// SetCurScene.
    /// </summary>
    public static int cur_scene = 1;
    public GoldChangeCall goldChangeCall;
    public TipsCountChange tipsCountChange;
    public BuyPageCountChange buyPageCountChange;
    public static bool playVideo = false;
    public static string wantGoToSceneName="";
    /// <summary>
    /// Creates the manager the first time it is called and returns the same component after that.
    /// </summary>
    public static GameManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("GameManager").AddComponent(typeof(GameManager)) as GameManager;
        }
        return instance;
    }
    private int showTime;
    private int showUpdataCount;
    /// <summary>
    /// Marks help page `page` (1-based) of cur_level as viewed, both in the list and in
    /// PlayerPrefs. setHaveOverPage must have filled hasOverPage for this level first, and page
    /// must be within 1..HelpMaxPage, or the index page-1 is out of range.
    /// </summary>
    public void changeCurPage(int page)
    {
        GetInstance().hasOverPage[page-1] = true;
        print("PageOpOver" + cur_level+"_"+page);
        PlayerPrefs.SetInt("PageOpOver" + cur_level + "_" + page,1);
    }
    /// <summary>
    /// Index i holds page i+1 of cur_level; the list is rebuilt by setHaveOverPage.
    /// </summary>
    public List<bool> hasOverPage;
    /// <summary>
    /// Holds the 1-based numbers of help pages the player can open for cur_level; the list is
    /// rebuilt by SetbuyPageCount.
    /// </summary>
    public List <int> buyPageCount;
    public int HelpMaxPage;
    
    /// <summary>
    /// Maps a level to its help page count, stores it in HelpMaxPage and returns it. For example,
    /// level 9 gives 24. A level outside 1..19 matches no branch, so the previous HelpMaxPage is
    /// returned unchanged.
    /// </summary>
    public int setHelpMaxPage(int level)
    {
        if (level == 1)
        {
            HelpMaxPage= 9;
        }
        else if (level == 2)
        {
            HelpMaxPage= 20;
        }
        else if (level == 3)
        {
            HelpMaxPage= 7;
        }
        else if (level == 4)
        {
            HelpMaxPage= 7;
        }
        else if (level == 5)
        {
            HelpMaxPage= 5;
        }
        else if (level == 6)
        {
            HelpMaxPage= 20;
        }
        else if (level == 7)
        {
            HelpMaxPage= 11;
        }
        else if (level == 8)
        {
            HelpMaxPage= 14;
        }
        else if (level == 9)
        {
            HelpMaxPage= 24;
        }
        else if (level == 10)
        {
            HelpMaxPage= 8;
        }
        else if (level == 11)
        {
            HelpMaxPage= 7;
        }
        else if (level == 12)
        {
            HelpMaxPage= 3;
        }
        else if (level == 13)
        {
            HelpMaxPage= 13;
        }
        else if (level == 14)
        {
            HelpMaxPage= 13;
        }
        else if (level == 15)
        {
            HelpMaxPage= 5;
        }
        else if (level == 16)
        {
            HelpMaxPage= 7;
        }
        else if (level == 17)
        {
            HelpMaxPage= 26;
        }
        else if (level == 18)
        {
            HelpMaxPage= 14;
        }
        else if (level == 19)
        {
            HelpMaxPage= 12;
        }
        return HelpMaxPage;
    }
    /// <summary>
    /// Opens the first-pay panel under the uiManager instance only until "firstPay" is stored as
    /// nonzero.
    /// </summary>
    public void showFristPay()
    {
        if (PlayerPrefs.GetInt("firstPay", 0)==0)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", uiManager.instance.transform);
        }
    }
    /// <summary>
    /// Rebuilds hasOverPage for cur_level from keys shaped "PageOpOver{level}_{page}"; this key
    /// puts the level first, while the tip keys put the page first.
    /// </summary>
    public void setHaveOverPage()
    {
        setHelpMaxPage(cur_level);
        hasOverPage = new List<bool>();
        // Loops once per help page; for level 12, HelpMaxPage is 3, so pages 1 to 3 are checked.
        for (int i=0;i< HelpMaxPage;i++)
        {       
          if(PlayerPrefs.GetInt("PageOpOver" + cur_level + "_" + (i + 1), 0) == 1)
                {
                hasOverPage.Add(true);
                print(i);
                }
          else hasOverPage.Add(false);

        }

    }
    /// <summary>
    /// Lists the unlocked help pages of cur_level. A page is included when its own key
    /// "Tips{page}_{level}" is 1 or when either all-tips flag is set, and buyPageCountChange
    /// listeners are notified afterwards.
    /// </summary>
    public void SetbuyPageCount()
    {
        setHelpMaxPage(GameManager.cur_level);
        buyPageCount = new List<int>();
        for (int i = 0; i < HelpMaxPage;  i++)
        {
            // Either all-tips flag unlocks every page. For example, at level 12 with "allTips12"
            // set to 1, the list becomes [1, 2, 3] whatever the per-page keys hold.
            if (PlayerPrefs.GetInt("Tips" + (i + 1) + "_" + cur_level, 0) == 1 ||
                GetInstance().GetAllTip_allGame() || GetInstance().GetAllTips(cur_level))
            {
                buyPageCount.Add(i + 1);
            }
        }
        print("已经买的页数为---" + buyPageCount.Count);
        // The delegate is null when nothing is registered, so invoking it without this check would
        // throw.
        if(buyPageCountChange!=null)
        {
            buyPageCountChange();
        }
    }
    /// <summary>
    /// Listeners are added and removed with += and -=, so a callback added twice runs twice until
    /// it is removed twice.
    /// </summary>
    public void AddEvent_gold(GoldChangeCall cb)
    {
        this.goldChangeCall += cb;
    }
    public void DeleEvent_gold(GoldChangeCall cb)
    {
        this.goldChangeCall -= cb;
    }
    public void AddEvent_tip(TipsCountChange cb)
    {
        this.tipsCountChange += cb;
    }

    public void DeleEvent_tip(TipsCountChange cb)
    {
        this.tipsCountChange -= cb;
    }
    public void AddEvent_buyPage(BuyPageCountChange cb)
    {
        this.buyPageCountChange += cb;
    }

    public void DeleEvent_buyPage(BuyPageCountChange cb)
    {
        this.buyPageCountChange -= cb;
    }
    /// <summary>
    /// Plays a rewarded video; when its callback runs, one tip is added (which notifies tip
    /// listeners) and a message box is shown with two otherInfo strings.
    /// </summary>
    public void showSDPanel()
    {
        VivoSdkManager.Instance.ShowVideo(()=> 
        {
            GetInstance().ChangeTipsCount(1);
            GetInstance().showMessage(otherInfo.getInfo(26), otherInfo.getInfo(336));
        },true);
    }
    public void showAdPanel()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    public void showVoicePanel()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    public void goPJPanel()
    {
        goToPJ();
    }
    /// <summary>
    /// Logs the current level as left to the analytics manager, hides the banner, and remembers
    /// sceneName in wantGoToSceneName before loading the "loading" scene. The saved "curLevel" key
    /// is left untouched.
    /// </summary>
    public void goHome(string sceneName="")
    {
        TDGManager.GetInstance().OnFailed("第"+cur_level+"关"+ "游戏", "主动返回首页");
        VivoSdkManager.Instance.HideBanner();
        cur_level = 122;
        wantGoToSceneName = sceneName;
        Application.LoadLevelAsync("loading");
    }
    /// <summary>
    /// A timer callback: when the device reports no internet reachability, it shows the no-network
    /// panel and cancels its own timer, so the panel appears at most once per Start.
    /// </summary>
    void showNoNetPanel(int id, object obj)
    {
        if (!IsConentNet())
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/noNetPanel", GameObject.Find("Canvas_ui/Root").transform);
            timerManager.GetInstance().cancelTimer(NetTimeId);
        }
    }
    /// <summary>
    /// Only one message box exists at a time. While messageShowObj is non-null, the call does
    /// nothing and cb is never invoked. showUnLockBox uses the same field, so each blocks the
    /// other.
    /// </summary>
    public void showMessage(string tatil,string message, Action cb=null)
    {
        if (messageShowObj == null)
        {
            messageShowObj = PanelManager.GetInstance().LoadOther("Prefabs/public/messageBox", GameObject.Find("Canvas_ui/Root").transform);
            messageShowObj.GetComponent<messageShow>().showMessage(tatil, message, cb);
        }
    }
    public void showUnLockBox(int level)
    {
        if (messageShowObj == null)
        {
            messageShowObj = PanelManager.GetInstance().LoadOther("Prefabs/public/messageBoxPanel", GameObject.Find("Canvas_ui/Root").transform);
            messageShowObj.GetComponent<messageBox>().showBox(level);
        }
    }
    /// <summary>
    /// Fetches a text file named after GameID, with a time-based query value to get past caching.
    /// The second line of the response is taken as the apk URL, so the response needs at least two
    /// newline-separated lines.
    /// </summary>
    IEnumerator UploadConfig()
    {
        //整理url
        string eachtime = System.DateTime.Now.ToString("yyyymmddhhmmss");
        WWW www = new WWW(updataURL + "/" + GameID + ".txt?v=" + eachtime);
        yield return www;
        //parse
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
        }
        else
        {
            string[] datas = www.text.Split('\n');
            updata_apkURL = datas[1].Trim();
        }
    }
    /// <summary>
    /// Saves "isInChina" as 1 or 0 from checkInChina and opens the goto panel only in the first
    /// case.
    /// </summary>
    void showChinaPanel(int id, object obj)
    {
        if (checkInChina())
        {
            PlayerPrefs.SetInt("isInChina",1);
            showInChina();
        }
        else
        {
            PlayerPrefs.SetInt("isInChina", 0);
        }
    }
    void showInChina()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/gotoChina", GameObject.Find("Canvas_ui/Root").transform);
    }
    /// <summary>
    /// True only when "hasInit" has never been set to nonzero and the system language is Chinese or
    /// ChineseSimplified.
    /// </summary>
    bool checkInChina()
    {
        if (
            PlayerPrefs.GetInt("hasInit", 0) == 0 &&
            (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            )
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    bool IsConentNet()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Runs as async void, so the code after the awaits finishes later than the rest of Start, and
    /// an exception from the network calls is not returned to any caller.
    /// </summary>
    async void Start()
    {
        var moreGameMnager = MoreGameManager.GetInstance();
        Application.targetFrameRate = 30;
        // Keeps the manager, and the panel fields it holds, alive across the scene loads started
        // by loadLevel and goHome.
        DontDestroyOnLoad(this.gameObject);
        if (是否是审核包)
        {
            return;
        }
        // The no-network check is started only when this is not a review build.
        NetTimeId = timerManager.GetInstance().addTimer(2, 1, new Timer.TimerCallback(showNoNetPanel));
      
        // LocationCode stays unset until both network calls have completed.
        var ip = await NetworkManager.GetIP();
        var code = await NetworkManager.GetLocationCode(ip);
        LocationCode = code;
    }
    public string LocationCode;
    /// <summary>
    /// Processes GameTool's inbound and then outbound event queues on every physics step.
    /// </summary>
    void FixedUpdate()
    {
        GameTool.Event.processInEvents();
        GameTool.Event.processOutEvents();
    }
    /// <summary>
    /// True only when both the "lookVedio" and "hasPJ" keys are 1.
    /// </summary>
    public static bool CanShowFirstTip()
    {
        int lookVedio = PlayerPrefs.GetInt("lookVedio", 0);
        int hasPJ = PlayerPrefs.GetInt("hasPJ", 0);
        if (lookVedio == 1 && hasPJ == 1)
        {
            return true;
        }
        return false;
    }    public string GetCurSceneTX()
    {
        // The scene keys are built from the saved "curLevel" through GetCurLevel, not from
        // cur_level. After goHome changes only cur_level, they still refer to the last level
        // loaded through loadLevel.
        return PlayerPrefs.GetString("curSceneTX_" + GetCurLevel(),"");
    }
    public void SetCurSceneTX(string numb)
    {

        PlayerPrefs.SetString("curSceneTX_" + GetCurLevel(), numb);

    }
    /// <summary>
    /// Returns scene 1 when no scene has been stored for the saved level.
    /// </summary>
    public int GetCurScene()
    {
        int defauleSceneNumb = 1;
        return PlayerPrefs.GetInt("curScene_" + GetCurLevel(), defauleSceneNumb);
    }
    public void SetCurScene(int numb)
    {

        PlayerPrefs.SetInt("curScene_" + GetCurLevel(), numb);

    }
    public int GetCurLevel()
    {
        int defaultLevel = 1;
        return PlayerPrefs.GetInt("curLevel", defaultLevel);
    }
    public void SetCurLevel(int level)
    {
        PlayerPrefs.SetInt("curLevel", level);
    }
    public int GetIsPassOver()
    {

        return PlayerPrefs.GetInt("IsPassOver", 0);
    }
    public void SetIsPassOver()
    {

        PlayerPrefs.SetInt("IsPassOver", 1);
    }
    public int GetIsPassOver_7()
    {

        return PlayerPrefs.GetInt("IsPassOver_7", 0);
    }
    public void SetIsPassOver_7()
    {

        PlayerPrefs.SetInt("IsPassOver_7", 1);
    }
    public void BuylevelUnlock()
    {
        if (seleLevelPanel.instance != null)
        {
            seleLevelPanel.instance.Unlock();
        }
        PanelManager.GetInstance().closeWaiting();
    }
    /// <summary>
    /// Unlocks cur_level+1, not level+1, before loading level. Callers therefore pass the next
    /// level while cur_level still holds the one just finished.
    /// </summary>
    public static void passLevel(int level)
    {
        TDGManager.GetInstance().OnCompleted("第"+level+"关"+ "游戏");
        UnlockLevel(cur_level+1);
        GetInstance().loadLevel(level);
    }
    /// <summary>
    /// Unlocks the next level the same way but loads "Passloading" and leaves cur_level and the
    /// saved level unchanged.
    /// </summary>
    public static void passLevel_sly3(int level)
    {
        UnlockLevel(cur_level+1);
        Application.LoadLevelAsync("Passloading");
    }
    /// <summary>
    /// Logs the level start and hides the banner, then saves the level and loads the "loading"
    /// scene. A level above Max_level, such as 20 when the maximum is 19, also sets the
    /// "IsPassOver" flag.
    /// </summary>
    public  void loadLevel(int level)
    {
        TDGManager.GetInstance().OnBegin("第"+level+"关"+ "游戏");
        VivoSdkManager.Instance.HideBanner();
        if (level > Max_level)
        {
            SetIsPassOver();
        }
        cur_level = level;
        SetCurLevel(cur_level);
        Application.LoadLevelAsync("loading");
    }
    /// <summary>
    /// Shows the banner, then picks an ad by level parity: levels 3, 5, 7 and so on get an
    /// interstitial, and levels 4, 6 and so on get a video with an empty callback. Levels 1 and 2
    /// get only the banner.
    /// </summary>
    public void loadOver()
    {    
        if (是否是审核包)
        {
            return;
        }
        VivoSdkManager.Instance.ShowBanner();
        if (cur_level >=3 && cur_level % 2 == 1)
        {
            VivoSdkManager.Instance.ShowInterstial();
        }
        else if (cur_level >= 3 &&cur_level % 2 == 0)
        {
            VivoSdkManager.Instance.ShowVideo(()=> 
            {
            },false);
        }

    }
    public void levelGameScene()
    {
        if (TimerID != 0)
        {
            timerManager.GetInstance().cancelTimer(TimerID);
            TimerID = 0;
        }
    }
    /// <summary>
    /// Advances "curPassLevel" only by one step. For example, with 3 stored and cur_level 4 it
    /// becomes 4, while replaying level 2 or jumping to level 6 leaves it at 3.
    /// </summary>
    public void clear()
    {
        if (PlayerPrefs.GetInt("curPassLevel", 0)+1== cur_level)
        {

            PlayerPrefs.SetInt("curPassLevel", cur_level);
        }
    }
    public void heidAD()
    {
    }
    public void showHeidAD()
    {
    }
    /// <summary>
    /// 读取界面图片Sprite
    /// </summary>
    public Sprite loadUISprite(string path)
    {
        return Resources.Load(path, typeof(Sprite)) as Sprite;
    }
    public Sprite loadUISpriteByCruLevel(string name)
    {
        return Resources.Load(cur_level + "/" + name, typeof(Sprite)) as Sprite;
    }
    public static bool GetPJState()
    {
        if (PlayerPrefs.GetInt("hasPJ", 0) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// BuyAD, BuyProduct, buyHelp and buyAllHelp only show the waiting panel with a 30-second
    /// auto-close; the panel is closed by Failed, Buyhelp, addGold or that timeout.
    /// </summary>
    public static void BuyAD()
    {
        GetInstance().showWaiting(30);
    }
    public static void SetPJState()
    {
        PlayerPrefs.SetInt("hasPJ", 1);
    }
    public static int GetLevelState(int level)
    {
        return PlayerPrefs.GetInt("levelUnlock" + level, 0);
    }
    public static void UnlockLevel(int level)
    {
        PlayerPrefs.SetInt("levelUnlock" + level, 1);
    }
    public bool GetAllTips(int level)
    {
        if (PlayerPrefs.GetInt("allTips"+level, 0) == 1)
        {
            return true;
        }
        return false;
    }
    public void RestoreAds()
    {
        PanelManager.GetInstance().closeWaiting();
        PlayerPrefs.SetInt("ads", 1);
        deleADS();
    }
    public void deleADS()
    {
        PanelManager.GetInstance().closeWaiting();
        if (uiManager.instance!=null)
        {
            uiManager.instance.HeidADBG();
        }
    }
    /// <summary>
    /// Level 1 defaults to 1 when its key is absent, so page 1 of level 1 counts as unlocked unless
    /// 0 has been stored; every other level defaults to locked.
    /// </summary>
    public bool GetFristTips(int level)
    {
        int defalu;
        if (level == 1)
        {
             defalu = PlayerPrefs.GetInt("Tips1_" + level, 1);
        }
		else
		{
            defalu = PlayerPrefs.GetInt("Tips1_" + level, 0);
        }
        if (defalu == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// A game-wide flag, separate from the per-level "allTips{level}" checked by GetAllTips.
    /// </summary>
    public bool GetAllTip_allGame()
    {
        if (PlayerPrefs.GetInt("allTip", 0)==1)
        {
            return true;
        }
        return false;
    }
    public bool GetLevelTips(int level,int page)
    {
        if (PlayerPrefs.GetInt("Tips"+page+"_" + level, 0) == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// If page 1 is already unlocked through either all-tips flag or the first-tip key, this only
    /// opens the help panel. Otherwise it costs 5 gold: with 12 gold, 7 is stored, page 1 is marked
    /// unlocked, and reqHelp opens the panel. With less than 5 gold, the shop opens.
    /// </summary>
    public void reqHelp12()
    {
        int level = cur_level;
        if(GetAllTips(level)||GetFristTips(level)||GetAllTip_allGame())
        {
            if (helpPanelOBJ == null)
            {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
        }      
        else
        {
            // The gold is written straight to PlayerPrefs; addGold is then called so that
            // listeners, the in-game label and the waiting panel are all updated.
            if (getGoldCount()>=5)
            {
                int Gold = getGoldCount() - 5;
                PlayerPrefs.SetInt("goldCount", Gold);
                addGold(Gold);
                PlayerPrefs.SetInt("Tips1_" + (level), 1);
                reqHelp();
            }
            else//买金币
            {
                showStore();
            }
        }
    }
    public void reqHelp()
    {
        if (helpPanelOBJ == null)
        {
            helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
        }
    }
    /// <summary>
    /// Unlike reqHelp12, this does not accept the game-wide all-tips flag, and with too little gold
    /// it calls buyHelp, which shows the waiting panel rather than the shop.
    /// </summary>
    public void reqHelp11()
    {
        if (GetAllTips(cur_level)||GetFristTips(cur_level))
        {
            if (helpPanelOBJ == null)
            {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
        }
        else
        {
            if (getGoldCount()>=5)
            {
                int Gold = getGoldCount() - 5;
                PlayerPrefs.SetInt("goldCount", Gold);
                addGold(Gold);
                PlayerPrefs.SetInt("Tips1_" + (cur_level), 1);
                reqHelp();
            }
            else//买金币
            {
                buyHelp();
            }
        }
    }
    public void showStore()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    public void showNoAdsPanel()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/noAdsPanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    public void BuyProduct(string productName)
    {
        GetInstance().showWaiting(30);
    }
    public void buyHelp()
    {
        GetInstance().showWaiting(30);
        print(GetInstance().GetCurLevel());
    }
    public void buyAllHelp()
    {
        GetInstance().showWaiting(30);
    }

    public void Failed()
    {
        GetInstance().closeWaiting();
        closeWaiting_();
    }
    public void Buyhelp()
    {
        GetInstance().closeWaiting();
        reqHelp();
    }
    /// <summary>
    /// Gold is stored only under "goldCount"; getGoldCount, setGoldCount, AddGold and the help
    /// purchases all read and write that key.
    /// </summary>
    public int getGoldCount()
    {
        return PlayerPrefs.GetInt("goldCount", 0);
    }
    /// <summary>
    /// Adds addCount to the stored gold; a negative value subtracts. It then notifies through
    /// addGold and refreshes the home panel if one exists. AddGold does the same.
    /// </summary>
    public void setGoldCount(int addCount)
    {
        int GoldCount = PlayerPrefs.GetInt("goldCount", 0);
        GoldCount = addCount + GoldCount;
        PlayerPrefs.SetInt("goldCount", GoldCount);
        addGold(getGoldCount());
        if(homePanel.instance!=null)
        {
            homePanel.instance.upDataGold();
        }
    }
    public int getTipsCount()
    {
        // Defaults to 1 when nothing has been stored.
        return PlayerPrefs.GetInt("TipsCount", 1);
    }
    /// <summary>
    /// Uses the same default of 1 as getTipsCount, so the first call with 1 stores 2. The
    /// tipsCountChange listeners then run.
    /// </summary>
    public void ChangeTipsCount(int addCount)
    {
        int TipsCount = PlayerPrefs.GetInt("TipsCount", 1);
        TipsCount = addCount + TipsCount;
        PlayerPrefs.SetInt("TipsCount", TipsCount);
        if (tipsCountChange != null)
        {
            tipsCountChange();
        }
    }
    public void AddGold(int addCount)
    {
        int GoldCount = PlayerPrefs.GetInt("goldCount", 0);
        GoldCount = addCount + GoldCount;
        PlayerPrefs.SetInt("goldCount", GoldCount);
        addGold(getGoldCount());
        if (homePanel.instance != null)
        {
            homePanel.instance.upDataGold();
        }
    }
    /// <summary>
    /// Fires goldChangeCall, rewrites the in-game gold label as "X" followed by the stored count,
    /// and closes the waiting panel. The label is updated only when cur_level is nonzero and a game
    /// scene manager exists, because the lookup path exists only in that scene.
    /// </summary>
    public void addGold(int gold)
    {
        if (goldChangeCall != null)
        {
            goldChangeCall();
        }
        if ((cur_level != 0)&&(gameSceneManager.instance != null))
        {
            GameObject.Find("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text").GetComponent<Text>().text="X"+GetInstance().getGoldCount();
        }
        PanelManager.GetInstance().closeWaiting();
    }
    //提示账目
    public int getTipCount()
    {
        return getTipsCount();
    }
    public void setTipCount(int addCount)
    {
        ChangeTipsCount(addCount);
    }
    public void AddTip(int addCount)
    {
        ChangeTipsCount(addCount);
    }
    public void closeWaiting()
    {
        PanelManager.GetInstance().closeWaiting();
        closeWaiting_();
    }
    /// <summary>
    /// Replaces any current waiting panel with a new one. It is parented under Canvas_scene when
    /// neither the game scene manager nor the level select panel exists, and under Canvas_ui/Root
    /// otherwise. On the macOS editor nothing is shown. A second count of 0 means the panel never
    /// closes on its own.
    /// </summary>
    public void showWaiting(int second)
    {
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return;
        }
        closeWaiting_();
        GameObject waiting = Resources.Load("Prefabs/public/waiting") as GameObject;
        waiting = Instantiate(waiting);
        if (gameSceneManager.instance == null && seleLevelPanel.instance == null)
        {
            waiting.transform.SetParent(GameObject.Find("Canvas_scene").transform, false);
        }
        else
        {
            waiting.transform.SetParent(GameObject.Find("Canvas_ui/Root").transform, false);
        }
        waiting.gameObject.SetActive(true);
        waitingPanel = waiting;
        // For example, two calls of showWaiting(30) ten seconds apart: the first timer fires at 30
        // s, finds waitingPanel is the newer panel and leaves it, and the second timer closes it
        // at 40 s.
        if (second != 0)
        {
            StartCoroutine(closeCoro(second, waiting));
        }
    }
    public void returnToHome()
    {
        cur_level = 122;
        Application.LoadLevelAsync("loading");
    }
    /// <summary>
    /// Destroys only the panel created by showWaiting and clears the field, so calling it again is
    /// harmless.
    /// </summary>
    public void closeWaiting_()
    {
        if (waitingPanel != null)
        {
            Destroy(waitingPanel);
            waitingPanel = null;
        }
    }
    //剧情
    public static int GetStep(int avatarType)
    {
        return PlayerPrefs.GetInt("step"+avatarType,1);
    }
    public static void SetStep(int count,int avatarType)
    {
        PlayerPrefs.SetInt("step"+avatarType, count);
    }
    public void showTip(int id)
    {
        if (tipPanelOBJ == null)
        {
            tipPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel", GameObject.Find("Canvas_ui/Root").transform);
        }
        tipPanelOBJ.GetComponent<showTipPanel>().showTalk(id);
    }

    /// <summary>
    /// The two showTip overloads keep separate static panels, so a tip from one does not reuse or
    /// close the other.
    /// </summary>
    public void showTip(int id, float showTime,showTipPanel_new.OverCallback cb=null)
    {
        // Each showTip overload keeps its own prefab's panel.
        if (tipPanelNewOBJ == null)
        {
            tipPanelNewOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel_new", GameObject.Find("Canvas_ui/Root").transform);
        }
        tipPanelNewOBJ.GetComponent<showTipPanel_new>().showTalk(id, showTime, cb);
    }
    public static void SetPassLevel(int level)
    {
        PlayerPrefs.SetInt("isPassLevel" + level, 1);
    }
    public static bool GetPassLevel(int level)
    {
        if (PlayerPrefs.GetInt("isPassLevel" + level, 0) == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Destroys any open talk panel at once, then loads the new one after a 0.1-second timer under
    /// the root path given. Two calls within that delay each load a panel, and the field keeps only
    /// the later one.
    /// </summary>
    public void showTalk(int id,readMessagePanel.talkOverCallback CB=null,string root="Canvas_talk/Root")
    {
        print(11);
        if (talkPanelOBJ != null)
        {
            talkPanelOBJ.GetComponent<readMessagePanel>().close();
            DestroyObject(talkPanelOBJ);
            talkPanelOBJ = null;
        }
        print(22);
        timerManager.GetInstance().addTimer(0.1f, new Timer.TimerCallback(
            (timerID, userData) =>
            {
                print(33);
                talkPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/talkPanel", GameObject.Find(root).transform);
                talkPanelOBJ.GetComponent<readMessagePanel>().showTalk(id, CB);
            }
            ));
    }

    /// <summary>
    /// Loads a new selection panel on every call and overwrites SelePanelOBJ without closing the
    /// previous panel.
    /// </summary>
    public void showSele(int id,readSeleInfoPanel.seleOverCallback CB = null,int seleNumb=4)
    {
        SelePanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/selePanel", GameObject.Find("Canvas_talk/Root").transform);
        SelePanelOBJ.GetComponent<readSeleInfoPanel>().showTalk(id, CB,seleNumb);
    }

    public void showUpdataSJ()
    {
        if (UpdataSJ == null)
        {
            UpdataSJ = PanelManager.GetInstance().LoadOther("Prefabs/public/UpdataSJ", GameObject.Find("Canvas_ui/Root").transform);
        }
    }
    /// <summary>
    /// Shows the sleep panel now and, after `time` seconds, the tip with this id; the id travels as
    /// the timer's user data.
    /// </summary>
    public void showSelep(int id, float time)
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/sleepPanel", GameObject.Find("Canvas_ui/Root").transform);
        timerManager.GetInstance().addTimer(time, new Timer.TimerCallback(showTipOBJ), id);
    }
    /// <summary>
    /// userData must be the boxed int passed by showSelep; anything else makes the cast throw.
    /// </summary>
    void showTipOBJ(int timerID, object userData)
    {
        showTip((int)userData);
    }
    /// <summary>
    /// Close the waiting coro
    /// </summary>
    private IEnumerator closeCoro(int second, GameObject waiting)
    {
        yield return new WaitForSeconds(second);
        // Closes the panel only if it is still the one this coroutine was started for, so an older
        // timer cannot close a newer panel.
        if (waitingPanel == waiting)
        {
            closeWaiting_();
        }
    }

    public void goToWB()
    {
        Application.OpenURL("http://weibo.com/examplestudio");
    }
    /// <summary>
    /// isChinaAPP chooses between opening a web page and opening the store listing through a market
    /// URI.
    /// </summary>
    public void goToPJ()
    {
        if (isChinaAPP)
        {
            Application.OpenURL("http://www.studio.example");
        }
        else
        {
            Application.OpenURL("market://details?id=com.examplestudio.game");
        }
    }
    public void moGame()
    {
        if (isChinaAPP)
        {
            Application.OpenURL("http://www.studio.example");
        }
        else
        {
            Application.OpenURL("http://www.studio.example");
        }
    }
    /// <summary>
    /// Sets the event key to 1 and appends its name to the comma-separated "allEvent" list so
    /// deleAllEvent can find it. Setting the same name again appends it again, which only repeats a
    /// delete later.
    /// </summary>
    public void setEventIsOk(string name)
    {
        string allEvent;
        allEvent = PlayerPrefs.GetString("allEvent", "");
        if (allEvent == "")
        {
            allEvent = name;
        }
        else
        {
            allEvent = allEvent + "," + name;
        }
        PlayerPrefs.SetString("allEvent", allEvent);
        PlayerPrefs.SetInt(name, 1);
    }
    public bool GetEventIsOk(string name)
    {
        if (PlayerPrefs.GetInt(name, 0) != 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Deletes every key named in "allEvent" and then the list itself. A name that contains a comma
    /// is split and is not deleted.
    /// </summary>
    public void deleAllEvent()
    {
        string allEvent = PlayerPrefs.GetString("allEvent", "");
        string[] eventName = allEvent.Split(',');
        foreach (string keyName in eventName)
        {
            PlayerPrefs.DeleteKey(keyName);
        }
        PlayerPrefs.DeleteKey("allEvent");
    }
    /// <summary>
    /// Loads the black screen under Canvas_scene/PanelRoot and passes all four arguments through to
    /// BlackScreen.show.
    /// </summary>
    public void showDead(int toscreen, int talkId, string st1, float flo)
    {
        Transform fatherTansform = GameObject.Find("Canvas_scene/PanelRoot").transform;        
        PanelManager.GetInstance().LoadOther("Prefabs/public/BlackScreen", fatherTansform).GetComponent<BlackScreen>().show(toscreen, talkId, st1, flo);
    }
    /// <summary>
    /// Records the achievement once in CJManagerText, which the achievement list and the credits read.
    /// </summary>
    public void showCJ(string cjName)
    {
        regestKey(cjName);
    }
    /// <summary>
    /// The panel opens only the first time an id is recorded; later calls with the same id show
    /// nothing.
    /// </summary>
    public void showCLP(string cjName)
    {
        if (regestCLPKey(cjName))
        {
            Transform fatherTansform = GameObject.Find("Canvas_talk/Root").transform;
            PanelManager.GetInstance().LoadOther("Prefabs/public/CLPPanel", fatherTansform).GetComponent<getCLPPanel>().show(cjName);
        }
    }
    /// <summary>
    /// Returns true and appends id_string to "allclpItems" only when the id is new. The first id is
    /// stored without a leading comma.
    /// </summary>
    bool regestCLPKey(string id_string)
    {
        string allclpItems = PlayerPrefs.GetString("allclpItems", "");
            // Each stored id is compared whole, so "a1" is not taken as seen because "a12" is.
            if (Array.IndexOf(allclpItems.Split(','), id_string) >= 0)
            {
                return false;
            }
            else
            {
                if (allclpItems == "")
                {
                    allclpItems = id_string;
                }
                else
                {
                    allclpItems = allclpItems + "," + id_string;
                }
                PlayerPrefs.SetString("allclpItems", allclpItems);
                return true;
            }
    }
    /// <summary>
    /// Records an end event id once in "EndEventKey" and returns nothing either way.
    /// </summary>
    public void regestEndEventKey(string id_string)
    {
        string EndEventKey = PlayerPrefs.GetString("EndEventKey", "");
        // The same whole-id test applies here.
        if (Array.IndexOf(EndEventKey.Split(','), id_string) >= 0)
        {
            return;
        }
        else
        {
            if (EndEventKey == "")
            {
                EndEventKey = id_string;
            }
            else
            {
                EndEventKey = EndEventKey + "," + id_string;
            }
            PlayerPrefs.SetString("EndEventKey", EndEventKey);
        }
    }
    //记录cj是否显示过，不显示过就显示，完成后记录，下次加载不显示
    bool regestKey(string id_string)
    {
        // Returns false for an id already in the list and true after adding a new one; showCJ does
        // not use the result.
        string cjTransTime = PlayerPrefs.GetString("CJManagerText", "");
        if (Array.IndexOf(cjTransTime.Split(','), id_string) >= 0)
        {
            return false;
        }
        else
        {
            if (cjTransTime == "")
            {
                cjTransTime = id_string;
            }
            else
            {
                cjTransTime = cjTransTime + "," + id_string;
            }
            PlayerPrefs.SetString("CJManagerText", cjTransTime);

        }
        return true;
    }
    /// <summary>
    /// Counts watched video ads in "lookVedioAD_time" and records an achievement when the count
    /// reaches exactly 2, 4 or 6. Other counts, including those above 6, record nothing.
    /// </summary>
    public void lookVedioAD()
    {
        int count = PlayerPrefs.GetInt("lookVedioAD_time", 0);
        count++;
        PlayerPrefs.SetInt("lookVedioAD_time", count);
        if (count == 2)
        {
            GetInstance().showCJ("天降提示"); 
        }
        else if (count == 4)
        {
            GetInstance().showCJ("神仙救我");
        }
        else if (count == 6)
        {
            GetInstance().showCJ("视频达人");
        }
    }
}
