/*
 * A reusable component for one interactive step inside a panel. Awake wires optional "return" and
 * "pass" child buttons and click-to-close, and registers the object with gameSceneManager under
 * saveOpenInfoKey. When the step completes, onOpen or open_ runs OtherCheck, which writes done
 * flags and open or closed states through SQLManager, shows and hides the configured GameObjects
 * (op1), uses and grants items, toggles scene buttons, schedules an automatic close, raises
 * OverEvent and plays audio. GetCanOp gates the pass button on earlier steps saved in SQLManager.
 * Many targets are comma-separated strings whose missing scene or level parts fall back to
 * sceneInGame and LevelInGame, so setLevelInGame must run in Awake before anything reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
public class baseGuizi : MonoBehaviour
{
    [Header("被激活后将攻略页码定位到多少页上")]
    public int OverChangeHelpPage;
    [Header("如果是道具显示或是事件窗口请打勾")]
    public bool isItemPanelShow;
    [Header("该操作完成后要改变的标记 游戏id=当前游戏ID,当前场景,需要检查的值索引")]
    [Header("同场景同level填索引即可,同level，填scene和索引")]
    public string CallOverMethodString;

    /// <summary>
    /// Same format as CallOverMethodString but saves 0; both "" and "0" skip it. It is written
    /// after the done flag, so an index named in both ends at 0.
    /// </summary>
    public string CallOverChange_flase_value_index;
    [Header("该操作完成后是否隐藏这个Gameobject")]
    public bool 完成后是否隐藏自己;
    [Header("该操作完成后需要显示的GameObject")]
    public GameObject[] 完成后要打开的物体列表;

    /// <summary>
    /// Deactivated in OtherCheck before op1 runs, so an object listed here and in the open list
    /// ends up active.
    /// </summary>
    public GameObject[] 完成后要关闭的物体列表;
    /// <summary>
    /// Deactivated whenever this object is disabled; those with a saveOpenInfoKey also have their
    /// open state saved as false.
    /// </summary>
    public GameObject[] 关闭后页会关闭的物体列表;
    /// <summary>
    /// Read by the op1 of another step that opens this object; an empty openVoice falls back to
    /// "music/guizi".
    /// </summary>
    public bool playAudio;
    public string openVoice;


    /// <summary>
    /// When false, GetCanOp returns true without reading checkStringList.
    /// </summary>
    public bool isCheck;
    [Header("同场景同level填索引即可,同level，填scene和索引")]
    [Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
    public string[] checkStringList;
    /// <summary>
    /// Each name is granted once through gameSceneManager.getItem after the used items below are
    /// consumed.
    /// </summary>
    public String[] overGetItemNameList;
    public String[] overDesotryItemNameList;
    public bool GetItemDontDestory;
    [Header("如果该操作影响了主场景里的柜子显示，请留意以下内容------------")]
    [Tooltip("操作结束后需要在主场景里打开柜子的路径 样式openGuiziRoot/1")]
    public string guiziPath;
    [Tooltip("操作结束后需要在主场景里关闭柜子的路径")]
    public string Over_close_guiziPath;
    [Header("-----------------------------------")]
    [Header("如果该操作要保存到数据库，请填写一下内容------------------------------")]
    [Header("保存的key值  样式g1_s1_guizi1_1 (关卡1-场景1-柜子1-第1号操作)")]
    [Tooltip("保存操作步骤的打开与否的关键字")]
    public string saveOpenInfoKey;
    [Header("设置后会决定初始化时该操作的显示与否，勾选后会显示")]
    [Tooltip("默认值，初始化到时候是否是显示状态或隐藏？")]
    public bool  DefaultValue;
    [Header("------------------------------------------------------------------")]
    [Header("该操作会影响场景里btn的显示与否")]

    [Header("同场景同level填索引即可,同level，填 索引,scene")]
    [Tooltip("要关闭其他level没有初试过的对象，格式：柜子index,所在sceneIndex,所在levelIndex,")]
    public string[] Overed_Dont_Open_guizi_stringList;

    [Header("------------------------------------------------------------------")]
    [Header("该操作会影响场景里btn的显示与否")]

    [Header("同场景同level填索引即可,同level，填 索引,scene")]
    [Tooltip("要关闭其他level没有初试过的对象，格式：柜子index,所在sceneIndex,所在levelIndex,")]
    public string[] Overed_Open_guizi_stringList;
    [Header("如果完成后要关掉特写panel，可以设置它，只能在特写里使用")]
    public bool over_Aoto_close = false;//完成后自动关闭
    /// <summary>
    /// Zero is replaced by 0.3 seconds the first time OtherCheck schedules the close, and the field
    /// keeps that value.
    /// </summary>
    public float over_Aoto_time = 0;

    [Header("是否可以点击空白区域来关闭该操作")]
    public bool isCanClose = false;//是否可以关闭

    [Header("是否可以点击关闭按钮来关闭该操作，（勾选后需要在该操作下创建一个名为“return”的按钮）")]
    public bool closeBtnClose;

    /// <summary>
    /// Zero means unset; setLevelInGame fills both from GameManager at Awake.
    /// </summary>
    public int sceneInGame;
    public int LevelInGame;

    [Tooltip("改变 其他场景下的值：level+scene+index")]
    public string overChangeValue_inOtherScene;

    /// <summary>
    /// Both are looked up once in Awake and may be null; every use of passButton checks for null.
    /// </summary>
    private Transform closeBtn;
    private Transform passButton;


    [Header("该操作会影响别的操作，如果不在一个场景里，可以在这里改变它们")]
    [Tooltip("改变 其他特写下的子物体：存储key,scene,level|存储key,scene,level|..scene和level相同不用填")]

    public string[] OverOpenOtherGUiziChildList;
    [Header("该操作会影响别的操作，如果不在一个场景里，可以在这里改变它们")]
    [Tooltip("改变 其他特写下的子物体：存储key,scene,level|存储key,scene,level|..scene和level相同不用填")]
    public string[] OverCloseOtherGUiziChildList;



    [Header("可以跳过一键完成该操作的key值，设置后要在该操作下创建一个“pass”按钮，点击按钮后会直接完成该操作")]
    public string xiaoGameIdKey;
    [Header("操作结束后是否播放音乐，勾选后默认播放柜子打开音效，自定义只需要写音乐名字，音频放在指定文件夹中")]
    public bool OPOverAudio;
    /// <summary>
    /// Empty plays "music/guizi"; anything else plays "music/" plus this name.
    /// </summary>
    public string OPOverVoiceName;
    /// <summary>
    /// Subclasses overriding this must call the base method, or the buttons, isInited and the
    /// registration are never set up.
    /// </summary>
    protected virtual void Awake()
    {
        // Runs first because the registration id below and every later save read LevelInGame and
        // sceneInGame.
        setLevelInGame();

        closeBtn = transform.Find("return");
        passButton = transform.Find("pass");

        if (closeBtn)
        {
            NewEventInterface.AddOnEvent(closeBtn, returnBtnClose);
        }
        if (passButton)
        {
            NewEventInterface.AddOnEvent(passButton, passButton_click);
        }

        // The object and its "bg" child both need a raycast-receiving component for these click
        // handlers to fire.
        if (isCanClose)
        {
            NewEventInterface.AddOnEvent(transform, (tr) =>
            {
                Click_base(tr);
            });
            Transform bg = transform.Find("bg");
            if (bg)
            {
                NewEventInterface.AddOnEvent(bg, (tr) =>
                {
                    Click_base(tr);
                });
            }
        }





        // OnEnable repeats initXiaoYouxiByOnEnable only once this is set, so the pass button is
        // hidden again each time the object is re-enabled.
        isInited = true;
        initXiaoYouxiByOnEnable();
        if (saveOpenInfoKey != "")
        {
            string id = saveOpenInfoKey + "|" + LevelInGame + "," + sceneInGame;
            // Without a gameSceneManager instance the step still works but is not registered.
            if (gameSceneManager.instance != null)
                gameSceneManager.instance.registerGlobalOP(id, gameObject);
        }

    }

    protected virtual void OnEnable()
    {
        if (isInited)
        {
            initXiaoYouxiByOnEnable();
        }
    }

    /// <summary>
    /// Resets the pass button to hidden; showPassBtn must be called to show it again.
    /// </summary>
    public void initXiaoYouxiByOnEnable()
    {
        if (passButton)
        {
            passButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Cascades a close: each listed object is hidden and, if it is a baseGuizi with a
    /// saveOpenInfoKey, saved as closed so it stays closed after reload.
    /// </summary>
    private void OnDisable()
    {
        if (关闭后页会关闭的物体列表.Length != 0)
        {
            for (int i = 0; i < 关闭后页会关闭的物体列表.Length; i++)
            {
                if (关闭后页会关闭的物体列表[i] != null)
                {

                    string saveKey = "";
                    baseGuizi gz = 关闭后页会关闭的物体列表[i].GetComponent<baseGuizi>();
                    if (gz != null) saveKey = gz.saveOpenInfoKey;

                    if (saveKey != "")
                    {
                        int Scene = sceneInGame;
                        // Scene 0 matches how op1 saves the open state of item panels.
                        if (gz.isItemPanelShow) Scene = 0;
                        SQLManager.GetInstance().ChangeOPState(saveKey, LevelInGame, Scene, false);
                    }
                    关闭后页会关闭的物体列表[i].gameObject.SetActive(false);
                }
            }




        }

    }

    /// <summary>
    /// Shows the pass button only while GetCanOp holds, so a step whose checks are not yet done
    /// cannot be skipped.
    /// </summary>
    public void showPassBtn()
    {
        if (passButton == null)
        {
            return;
        }
        if (GetCanOp())
            passButton.gameObject.SetActive(true);
        else
            passButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// A step whose pass was already bought completes at once, before the key and the checks are
    /// tested; otherwise the key and transform are stored in static GameManager fields for the
    /// purchase flow, and a purchase of PayManager.GAMEPASS starts.
    /// </summary>
    private void passButton_click(Transform tr)
    {
        if (PlayerPrefs.GetInt("xiaoGamePass" + xiaoGameIdKey) == 1)
        {
            onOpen();
            return;
        }
        if (xiaoGameIdKey == "")
        {
            return;
        }
        if (!GetCanOp())
        {
            // Shows a tip instead of starting the purchase when earlier steps are not done.
            GameManager.GetInstance().showTip(22);
            return;
        }
        GameManager.xiaoGame = xiaoGameIdKey;
        GameManager.xiaoGameTR = transform;
        GameManager.GetInstance().showWaiting(30);
        GameManager.GetInstance().BuyProduct(PayManager.GAMEPASS);
    }
    /// <summary>
    /// Passes this transform rather than the button's, so Click_base runs its closing branch.
    /// </summary>
    private void returnBtnClose(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Click_base(transform);
    }
    /// <summary>
    /// Fills only unset (zero) values: with LevelInGame 0 and GameManager.cur_level 4, LevelInGame
    /// becomes 4, and a value already set in the inspector is kept.
    /// </summary>
    public void setLevelInGame()
    {
        if (LevelInGame == 0)
            LevelInGame = GameManager.cur_level;
        if (!isItemPanelShow && sceneInGame == 0)
            sceneInGame = GameManager.cur_scene;
    }
    /// <summary>
    /// Clicks on the "bg" child arrive with tr set to bg, so only the close-button hiding applies
    /// to them; the scale-out runs only for the object itself.
    /// </summary>
    private void Click_base(Transform tr)
    {
        if (closeBtnClose)
        {
            closeBtn.gameObject.SetActive(false);
        }
        if (tr == transform)
        {
            // The deactivation and the closed-state save sit in OnKill, so they happen after the
            // 0.3 second scale-out ends.
            transform.DOScale(0, 0.3f).SetEase(Ease.InBack).OnKill(() =>
            {
                gameObject.SetActive(false);
                SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
            });
            // Needs an Image on this object; the fade runs alongside the scale-out.
            transform.GetComponent<Image>().DOFade(0, 0.25f);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Drives the timers created with addTimer.
        timeWork();
    }

     public bool GetCanOp()
    {

        if (!isCheck) return true;
        return GetSaveData();

    }

    /// <summary>
    /// Returns false at the first entry not saved as done and true if all pass, including when the
    /// list is empty. Each entry must parse as ints.
    /// </summary>
    private bool GetSaveData()
    {
        for (int i = 0; i < checkStringList.Length; i++)
        {
            string[] strs = checkStringList[i].Split(',');
            int Level = 0;
            int scene = 0;
            int guiziindex = 0;
            strs = checkStringList[i].Split(',');
            if (strs.Length == 1)
            {
                Level = GameManager.cur_level;
                scene = sceneInGame;
                guiziindex = int.Parse(strs[0]);
            }
            else if (strs.Length == 2)
            {
                Level = GameManager.cur_level;
                scene = int.Parse(strs[0]);
                guiziindex = int.Parse(strs[1]);

            }
            else if (strs.Length == 3)
            {
                // With three parts the first is skipped, as in OtherCheck.
                Level = GameManager.cur_level;
                scene = int.Parse(strs[1]);
                guiziindex = int.Parse(strs[2]);
            }


            int isOver = SQLManager.GetInstance().GetOverGuiZi(Level, scene, guiziindex);
            Debug.Log(Level + "," + scene + "," + guiziindex + "返回" + isOver);
            if (isOver <1)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Has the (int, object) shape of a callback, but both entry points ignore their arguments and
    /// just run OtherCheck.
    /// </summary>
    private void open_(int id, object obj)
    {
        OtherCheck();
    }
    public void onOpen()
    {
        OtherCheck();
    }

    /// <summary>
    /// Runs the whole completion in a fixed order: done flags, closing objects, op1 opening, items,
    /// scene buttons, auto-close timer, OverEvent, self-hide, other keys, cabinets, sound and help
    /// page. The done flags are saved before OverEvent, so handlers already see them.
    /// </summary>
    public void OtherCheck()
    {
        if (CallOverMethodString != "")
        {
            string[] strs = CallOverMethodString.Split(',');
            if (strs.Length == 1)
            {
                SQLManager.GetInstance().SaveOverGuiZi(LevelInGame, sceneInGame, int.Parse(strs[0]), 1);
                Debug.Log("saveTrue: " + LevelInGame + "," + sceneInGame + "," + int.Parse(strs[0]));
            }
            else if (strs.Length == 2)
            {
                SQLManager.GetInstance().SaveOverGuiZi(LevelInGame, int.Parse(strs[0]), int.Parse(strs[1]), 1);
            }
            else if (strs.Length == 3)
            {
                SQLManager.GetInstance().SaveOverGuiZi(LevelInGame, int.Parse(strs[1]), int.Parse(strs[2]), 1);
            }
        }


        if (CallOverChange_flase_value_index != "" && CallOverChange_flase_value_index != "0")
        {
            string[] strs = CallOverChange_flase_value_index.Split(',');
            if (strs.Length == 1)
            {
                SQLManager.GetInstance().SaveOverGuiZi(LevelInGame, sceneInGame, int.Parse(strs[0]), 0);
                Debug.Log("saveFalse: " + LevelInGame + "," + sceneInGame + "," + int.Parse(strs[0]));
            }
            else if (strs.Length == 2)
            {
                SQLManager.GetInstance().SaveOverGuiZi(LevelInGame, int.Parse(strs[0]), int.Parse(strs[1]), 0);
            }
            else if (strs.Length == 3)
            {
                SQLManager.GetInstance().SaveOverGuiZi(LevelInGame, int.Parse(strs[1]), int.Parse(strs[2]), 0);
            }
        }

        if (overChangeValue_inOtherScene != "")
        {
            string[] strs = overChangeValue_inOtherScene.Split(',');
            SQLManager.GetInstance().SaveOverGuiZi(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]), 1);
        }

        // Runs before op1 so objects in both lists end up open.
        for (int i = 0; i < 完成后要关闭的物体列表.Length; i++)
        {
            GameObject go = 完成后要关闭的物体列表[i];
            if (go != null)
            {

                string saveKey = "";
                baseGuizi gz = go.GetComponent<baseGuizi>();
                if (gz != null) saveKey = gz.saveOpenInfoKey;

                if (saveKey != "")
                {
                    int Scene = sceneInGame;
                    if (gz.isItemPanelShow) Scene = 0;
                    SQLManager.GetInstance().ChangeOPState(saveKey, LevelInGame, Scene, false);
                }
                go.gameObject.SetActive(false);
            }
        }
        op1();
        // Used items are consumed before new ones are granted.
        for (var i = 0; i < overDesotryItemNameList.Length; i++)
        {
            gameSceneManager.instance.useItem(overDesotryItemNameList[i], true);
        }
        for (var i = 0; i < overGetItemNameList.Length; i++)
        {
            gameSceneManager.instance.getItem(null, overGetItemNameList[i], 1);
        }
        for (int i = 0; i < Overed_Dont_Open_guizi_stringList.Length; i++)
        {
            string[] strs = Overed_Dont_Open_guizi_stringList[i].Split(',');
            int sceneIn = sceneInGame;
            int levelIn = LevelInGame;
            string guiziIn = strs[0];
            if (strs.Length == 2)
            {
                sceneIn = int.Parse(strs[1]);
            }
            else if (strs.Length == 3)
            {
                sceneIn = int.Parse(strs[1]);
                levelIn = int.Parse(strs[2]);
            }
            SQLManager.GetInstance().addDontCanOpenName(guiziIn, sceneIn, levelIn);
            // Looks up the global object "scene"+index; the button is changed live only when the
            // target level is the current one, otherwise only the saved name list changes.
            GameObject scene = gameSceneManager.instance.FindGlobalOBJ("scene" + sceneIn);
            if (scene != null)
                if (levelIn == GameManager.GetInstance().GetCurLevel())
                {
                    scene.GetComponent<scenePanel_common>().opBtnSetActive(int.Parse(guiziIn), false);
                }
        }
        for (int i = 0; i < Overed_Open_guizi_stringList.Length; i++)
        {
            string[] strs = Overed_Open_guizi_stringList[i].Split(',');
            int sceneIn = sceneInGame;
            int levelIn = LevelInGame;
            string guiziIn = strs[0];
            if (strs.Length == 2)
            {
                sceneIn = int.Parse(strs[1]);
            }
            else if (strs.Length == 3)
            {
                sceneIn = int.Parse(strs[1]);
                levelIn = int.Parse(strs[2]);
            }
            SQLManager.GetInstance().addCanOpenName(guiziIn, sceneIn, levelIn);
            GameObject scene = gameSceneManager.instance.FindGlobalOBJ("scene" + sceneIn);
            if (scene != null)
                if (levelIn == GameManager.GetInstance().GetCurLevel())
                {
                    scene.GetComponent<scenePanel_common>().opBtnSetActive(int.Parse(guiziIn), true);
                }
        }

        // aotoClose receives this transform as its argument.
        if (over_Aoto_close)
        {
            if (over_Aoto_time == 0)
            {
                over_Aoto_time = 0.3f;
            }
            timerManager.GetInstance().addTimer(over_Aoto_time, new Timer.TimerCallback(aotoClose), transform);
        }
        if (OverEvent != null)
        {
            OverEvent();
        }
        // The saved open state is cleared first, so a reload keeps the step hidden even if the
        // hide animation is cut short.
        if (完成后是否隐藏自己)
        {
            if (saveOpenInfoKey != "")
            {
                SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
            }
            if (isCanClose)
            {
                // OnKill here only deactivates, since the closed state was saved above.
                transform.DOScale(0, 0.3f).SetEase(Ease.InBack).OnKill(() =>
                {
                    gameObject.SetActive(false);
                });
                transform.GetComponent<Image>().DOFade(0, 0.25f);
            }
            else
            {
                gameObject.SetActive(false);
            }

        }


        // Saves other steps' open states by key; unlike the object lists, nothing is activated
        // here, so the change shows when those steps next load their state.
        for (int i = 0; i < OverOpenOtherGUiziChildList.Length; i++)
        {
            string[] strss = OverOpenOtherGUiziChildList[i].Split(',');
            int levelTmp = LevelInGame;
            int sceneTmp = sceneInGame;
            if (strss.Length == 2)
            {
                sceneTmp = int.Parse(strss[1]);
            }
            else if (strss.Length == 3)
            {
                sceneTmp = int.Parse(strss[1]);
                levelTmp = int.Parse(strss[2]);
            }
            SQLManager.GetInstance().ChangeOPState(strss[0], levelTmp, sceneTmp, true);
        }
        for (int i = 0; i < OverCloseOtherGUiziChildList.Length; i++)
        {
            string[] strss = OverCloseOtherGUiziChildList[i].Split(',');
            int levelTmp = LevelInGame;
            int sceneTmp = sceneInGame;
            if (strss.Length == 2)
            {
                sceneTmp = int.Parse(strss[1]);
            }
            else if (strss.Length == 3)
            {
                sceneTmp = int.Parse(strss[1]);
                levelTmp = int.Parse(strss[2]);
            }
            SQLManager.GetInstance().ChangeOPState(strss[0], levelTmp, sceneTmp, false);
        }


        // Saved first, then the matching object under the scene panel's root is activated; a
        // missing panel or path only prints a message.
        if (guiziPath != "")
        {
            string[] strs = guiziPath.Split('/');
            SQLManager.GetInstance().ChangeGuiZiState(int.Parse(strs[1]), LevelInGame, sceneInGame, true);
            chengeSceneOBJState(guiziPath, true);
        }

        if (Over_close_guiziPath != "")
        {
            string[] strs = Over_close_guiziPath.Split('/');
            SQLManager.GetInstance().ChangeGuiZiState(int.Parse(strs[1]), LevelInGame, sceneInGame, false);
            chengeSceneOBJState(Over_close_guiziPath, false);
        }
        if (OPOverAudio)
        {
            if (OPOverVoiceName == "")
                audioManager.GetInstance().PlaySoundEffect("music/guizi");
            else
                audioManager.GetInstance().PlaySoundEffect("music/" + OPOverVoiceName);
        }
        if (OverChangeHelpPage != 0)
        {
            GameManager.GetInstance().changeCurPage(OverChangeHelpPage);
        }
    }



    /// <summary>
    /// Virtual so subclasses can change how the open list is shown; OtherCheck calls it after the
    /// close list.
    /// </summary>
    public virtual void op1()
    {
        for (int i = 0; i < 完成后要打开的物体列表.Length; i++)
        {
            GameObject go = 完成后要打开的物体列表[i];
            if (go != null)
            {
                string saveKey = "";
                baseGuizi gz = go.GetComponent<baseGuizi>();
                if (gz != null)
                {
                    // Steps that close by click or button are scaled in: scale and alpha are set
                    // to 0 instantly, scaled to 1 over 0.3 seconds with OutBack, then the Image
                    // fades to 0.6 alpha over 0.2 seconds.
                    if (gz.isCanClose || gz.closeBtnClose)
                    {
                        if (gz.closeBtnClose)
                        {
                            Debug.Log(gz.name);
                            // Requires a child named "return" on the opened step.
                            gz.transform.Find("return").gameObject.SetActive(false);
                        }
                        go.transform.DOScale(0, 0f);
                        go.GetComponent<Image>().DOFade(0, 0f);
                        go.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnKill(() =>
                        {
                            go.GetComponent<Image>().DOFade(0.6f, 0.2f);
                            if (gz.closeBtnClose)
                            {
                                gz.closeBtn.gameObject.SetActive(true);
                            }
                        });

                    }
                    saveKey = gz.saveOpenInfoKey;
                    if (gz.playAudio)
                    {
                        if (gz.openVoice == "")
                            audioManager.GetInstance().PlaySoundEffect("music/guizi");
                        else
                            audioManager.GetInstance().PlaySoundEffect("music/" + gz.openVoice);
                    }
                }

                // saveKey is non-empty only when gz was found, so gz is not null here.
                if (saveKey != "")
                {
                    int Scene = sceneInGame;
                    if (gz.isItemPanelShow) Scene = 0;
                    SQLManager.GetInstance().ChangeOPState(saveKey, LevelInGame, Scene, true);
                }
                // Activated after the tweens are set up, so the first visible frame already starts
                // at scale 0.
                go.gameObject.SetActive(true);

            }
        }
    }
    /// <summary>
    /// Finds the panel named "scene"+sceneInGame and sets the object at path under its
    /// scenePanel_common root; any lookup failure is caught and printed with the path.
    /// </summary>
    public void chengeSceneOBJState(string path, bool state)
    {
        Transform tr = PanelManager.GetInstance().GetPanel("scene" + sceneInGame);
        if (tr != null)
            try
            {
                tr.GetComponent<scenePanel_common>().root.Find(path).gameObject.SetActive(state);
            }
            catch
            {
                print("请在scene" + sceneInGame + "场景下添加item物体的路径--" + path);
            }
        else
            print("scene" + sceneInGame + "不存在");

    }
    /// <summary>
    /// obj is the step's transform from OtherCheck. The guiziContl is searched on the parent, then
    /// the grandparent, then an Event_guiziContl on the grandparent, and its Click gets that
    /// holder's "return" child; an inactive holder is skipped, and errors in the grandparent search
    /// are swallowed.
    /// </summary>
    public void aotoClose(int id, System.Object obj)
    {
        if (obj == null) return;
        {
            Transform stepTr = (Transform)obj;
            guiziContl guizi = stepTr.parent.GetComponent<guiziContl>();
            if (guizi != null)
            {
                if (!stepTr.parent.gameObject.activeSelf) return;
                Transform returnBtn = stepTr.parent.Find("return");
                guizi.Click(returnBtn);
            }
            else
            {
                try
                {
                    guizi = stepTr.parent.parent.GetComponent<guiziContl>();
                    if (guizi != null)
                    {
                        if (!stepTr.parent.parent.gameObject.activeSelf) return;
                        Transform returnBtn = stepTr.parent.parent.Find("return");
                        guizi.Click(returnBtn);
                    }
                    else
                    {
                        Event_guiziContl guizi02 = stepTr.parent.parent.GetComponent<Event_guiziContl>();
                        if (guizi02 != null)
                        {
                            if (!stepTr.parent.parent.gameObject.activeSelf) return;
                            Transform returnBtn = stepTr.parent.parent.Find("return");
                            guizi02.Click(returnBtn);
                        }
                    }
                }
                catch
                {

                }
            }

        }
    }
    /// <summary>
    /// Same parent, then grandparent, search as aotoClose, hiding the holder's "return" child
    /// instead of clicking it.
    /// </summary>
    public void heidRetuenBtn()
    {
        if (transform.parent.GetComponent<guiziContl>())
        {
            if (!transform.parent.gameObject.activeSelf) return;
            transform.parent.Find("return").gameObject.SetActive(false);
        }
        else
            try
            {
                if (transform.parent.parent.GetComponent<guiziContl>())
                {
                    Debug.Log(1111);
                    if (!transform.parent.parent.gameObject.activeSelf) return;
                    transform.parent.parent.Find("return").gameObject.SetActive(false);
                }
                else if (transform.parent.parent.GetComponent<Event_guiziContl>())
                {
                    if (!transform.parent.parent.gameObject.activeSelf) return;
                    transform.parent.parent.Find("return").gameObject.SetActive(false);
                }
            }
            catch
            {

            }
    }
    /// <summary>
    /// Unlike heidRetuenBtn, this shows the button even when the holder is inactive.
    /// </summary>
    public void showRetuenBtn()
    {
        if (transform.parent.GetComponent<guiziContl>())
        {
            transform.parent.Find("return").gameObject.SetActive(true);
        }
        else
            try
            {
                if (transform.parent.parent.GetComponent<guiziContl>())
                {
                    transform.parent.parent.Find("return").gameObject.SetActive(true);
                }
                else if (transform.parent.parent.GetComponent<Event_guiziContl>())
                {
                    transform.parent.parent.Find("return").gameObject.SetActive(true);
                }
            }
            catch
            {

            }
    }
    /// <summary>
    /// -1 means this step's own scene and level; SQLManager takes level before scene, the reverse
    /// of this signature.
    /// </summary>
    public string GetOtherInfo(string key, string defValue = "", int scene = -1,int level=-1)
    {
        if (scene == -1)
            scene = sceneInGame;
        if (level == -1)
            level = LevelInGame;
        return SQLManager.GetInstance().GetOtherInfo(key, defValue, level, scene);
    }
    public void SetOtherInfo(string key, string Value, int scene = -1, int level = -1)
    {
        if (scene == -1)
            scene = sceneInGame;
        if (level == -1)
            level = LevelInGame;
        SQLManager.GetInstance().SetOtherInfo(key, Value, level, scene);
    }
    public delegate void EventHandler();
    /// <summary>
    /// Raised inside OtherCheck after items, buttons and the auto-close timer are handled, but
    /// before the self-hide.
    /// </summary>
    public event EventHandler OverEvent;


    //计时器
    private Dictionary<int, _Timer> timer = new Dictionary<int, _Timer>();
    /// <summary>
    /// Ids are gathered here and removed after the loop, because a Dictionary cannot be changed
    /// while it is being enumerated.
    /// </summary>
    private List<int> deleTimerID = new List<int>();
    /// <summary>
    /// Ids start at 1 because _Timer.upData returns 0 to mean keep the timer.
    /// </summary>
    private int curTimeID = 0;
    private bool isInited = false;

    /// <summary>
    /// Ids only grow: the first call returns 1, the second 2, and so on. The id is passed back to
    /// onTimer.
    /// </summary>
    public int addTimer(float initialOffset, float repeatOffset = 0, int userArg = 0)
    {
        curTimeID++;
        timer.Add(curTimeID, new _Timer(curTimeID, this, initialOffset, repeatOffset, userArg));
        return curTimeID;
    }
    /// <summary>
    /// Empty hook for subclasses; it receives the id and the userArg given to addTimer.
    /// </summary>
    public virtual void onTimer(int timerHandle, int userData)
    {
    }
    public void delTimer(int id)
    {
        try
        {
            timer.Remove(id);
        }
        catch
        {
            print(id + "-该计时器不存在！");
        }

    }
    /// <summary>
    /// Each frame every timer advances by Time.deltaTime; those returning their id are dropped
    /// after the loop.
    /// </summary>
    private void timeWork()
    {
        if (timer.Count > 0)
        {
            deleTimerID.Clear();
            foreach (KeyValuePair<int, _Timer> kv in timer)
            {
                //找出到要删除的计时器
                int need_del_id = kv.Value.upData();
                if (need_del_id != 0)
                {
                    deleTimerID.Add(need_del_id);
                }
            }
            //从队列删除要删除的计时器
            for (var i = 0; i < deleTimerID.Count; i++)
            {
                timer.Remove(deleTimerID[i]);
            }
        }
    }






}
/// <summary>
/// A frame-driven timer owned by one baseGuizi, calling its onTimer once after initialOffset and
/// then every repeatOffset seconds.
/// </summary>
public class _Timer
{
    public int timerID;
    public int userArg;
    public float initialOffset;
    public float repeatOffset;
    float cur_initialOffset;
    float cur_repeatOffset;
    bool call_init;
    baseGuizi entity;
    public _Timer(int id, baseGuizi _entity, float initialOffset, float repeatOffset = 0, int userArg = 0)
    {
        timerID = id;
        entity = _entity;
        this.initialOffset = initialOffset;
        this.repeatOffset = repeatOffset;
        this.userArg = userArg;
    }
    /// <summary>
    /// Returns the id to ask for removal and 0 to stay. With initialOffset 1 and repeatOffset 0.5
    /// it fires at about 1.0s, 1.5s, 2.0s; with repeatOffset 0 it fires once and returns its id the
    /// next frame.
    /// </summary>
    public int upData()
    {
        if (!call_init)
        {
            cur_initialOffset += Time.deltaTime;
            if (cur_initialOffset >= initialOffset)
            {
                entity.onTimer(timerID, userArg);
                call_init = true;
            }
        }
        else//循环计时器部分
        {
            if (repeatOffset == 0)//只循环一次
            {
                return timerID;
            }
            else
            {
                cur_repeatOffset += Time.deltaTime;
                if (cur_repeatOffset >= repeatOffset)
                {
                    entity.onTimer(timerID, userArg);
                    // Resetting to 0 drops any overshoot past repeatOffset, so repeats drift later
                    // by up to one frame each time.
                    cur_repeatOffset = 0;
                }
            }

        }
        return 0;

    }
}
