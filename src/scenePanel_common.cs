/*
 * Drives a scene panel through Unity's lifecycle methods. Awake registers the object globally
 * under its name, and OnEnable sets the current scene in GameManager and fades a black mask out.
 * Start wires each numbered button to open a panel named from the scene and button numbers, wires
 * the scene-change buttons and the door, and restores saved state through initData. Buttons are
 * addressed by 1-based numbers in the public methods and in the saved lists. ChangeValueToTrue and
 * ChangeValueToFlase persist a per-button flag, mirror it in isOvers and raise ValueChange.
 */
using System;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
public class scenePanel_common : MonoBehaviour
{
    public int Cur_scene;
    public Transform root;
    /// <summary>
    /// Empty entries are filled in Start from root children named "btn_1", "btn_2" and so on.
    /// </summary>
    public Transform[] btns;
    /// <summary>
    /// Paired by index with changeSceneName, which needs at least as many entries.
    /// </summary>
    public Transform[] changeSceneBtns;
    public string[] changeSceneName;
    private Transform maskObj;
    /// <summary>
    /// Per-button flags indexed by number − 1, loaded from the save in initData and kept in step
    /// with it by the ChangeValue methods.
    /// </summary>
    private bool[] isOvers;
    /// <summary>
    /// 不需要实现OP方法得按钮
    /// 几号按钮就写几
    /// </summary>
    public string noEventList;


    /// <summary>
    /// The door is not wired to a panel; clicking it calls GameManager.passLevel instead.
    /// </summary>
    public Transform TheDoor;

    /// <summary>
    /// 0 means the level after GameManager.cur_level; the computed value is stored back here on the
    /// first door click.
    /// </summary>
    public int nextLevel;

    /// <summary>
    /// 是否第一次初始化
    /// 第一次初始化要调用OpenGuiZi是不要开启物体
    /// </summary>
    bool isInit;

    public delegate void EventHandler(int index,bool value);
    public event EventHandler ValueChange;


    void Awake()
    {
        if (root == null)
        {
            root = transform;
        }
        string OBJName = gameObject.name;
        // An instantiated copy registers under the prefab name, so "scene2(Clone)" becomes
        // "scene2".
        OBJName=  OBJName.Replace("(Clone)", "");
        gameSceneManager.instance.registerGlobalOBJ(OBJName, gameObject);

    }

    void OnEnable()
    {

        GameManager.cur_scene = Cur_scene;
        GameManager.GetInstance().SetCurScene(Cur_scene);

        // OnEnable runs before Start on first activation, so the mask is looked up here while
        // still unset.
        if (maskObj == null)
        {
            maskObj = transform.Find("mask");
        }
        maskObj.gameObject.SetActive(true);
        // Whether the mask is a SpriteRenderer or an Image, it is set to opaque black, faded out
        // over 1 s and hidden when the tween ends.
        if (maskObj.GetComponent<SpriteRenderer>() != null)
        {
            maskObj.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
            maskObj.GetComponent<SpriteRenderer>().DOFade(0, 1).OnKill(() =>
            {
                Util.SetActive(maskObj.gameObject, false);
            });
        }
        else if (maskObj.GetComponent<Image>() != null)
        {
            maskObj.GetComponent<Image>().color = new Color(0, 0, 0, 1);
            maskObj.GetComponent<Image>().DOFade(0, 1).OnKill(() =>
            {
                Util.SetActive(maskObj.gameObject, false);
            });
        }
    }

    void OnDisable()
    {
        // Only an Image mask is made opaque again here; OnEnable does it for either kind.
        if (maskObj.GetComponent<Image>() != null)
        {
            maskObj.GetComponent<Image>().DOFade(1, 0);
        }
    }

    /// <summary>
    /// agrs[0] is the name given at registration, such as "s2_guizi1".
    /// </summary>
    void showTXPanel(Transform tr, object[] agrs)
    {
        gameSceneManager.instance.showPanel(agrs[0].ToString(), false, false);
    }
    void showOtherPanel(Transform tr, object[] agrs)
    {
        gameSceneManager.instance.showPanel(agrs[0].ToString(), true, true);
    }

    /// <summary>
    /// btnIndx is 1-based: 1 addresses btns[0].
    /// </summary>
    public void opBtnSetActive(int btnIndx, bool active)
    {
        btns[btnIndx - 1].gameObject.SetActive(active);
    }

    private void Start()
    {
        isOvers = new bool[btns.Length];
        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i] == null)
            {
                btns[i] = root.Find("btn_" + (i + 1));
            }

            // A button that still can't be found stops Start here. Later buttons, the scene-change
            // buttons, mask setup, initData and the door are then all skipped, and isInit stays
            // false.
            if (btns[i] == null)
            {
                print("请设置按钮");
                return;
            }

            isOvers[i] = false;

            // Cur_scene 2 with i 0 gives "s2_guizi1".
            string showName = "s" + Cur_scene + "_guizi" + (i + 1);
            if (TheDoor != btns[i])
            {
                // With a separate root, the click is registered as a Button click and the button's
                // visual transition is turned off, which needs a Button component on the object.
                if (root != transform)
                {
                    NewEventInterface.AddOnEvent(btns[i], showTXPanel, "ButtononClick", showName);
                    btns[i].GetComponent<Button>().transition = Selectable.Transition.None;
                } else
                {
                    NewEventInterface.AddOnEvent(btns[i], showTXPanel,showName);
                }
            }
        }
        for (int i = 0; i < changeSceneBtns.Length; i++)
        {
            if (root != transform)
            {
                NewEventInterface.AddOnEvent(changeSceneBtns[i], showOtherPanel, "ButtononClick", changeSceneName[i]);
                changeSceneBtns[i].GetComponent<Button>().transition = Selectable.Transition.None;
            } else
            {
                NewEventInterface.AddOnEvent(changeSceneBtns[i], showOtherPanel,changeSceneName[i]);
            }
        }


        maskObj = transform.Find("mask");
        if (maskObj.GetComponent<SpriteRenderer>() == null)
        {
            // With an Image mask, turning off raycastTarget keeps the mask from catching UI
            // clicks.
            maskObj.GetComponent<Image>().raycastTarget = false;
        }



        initData();


        // Numbers are 1-based: "1,3" strips the Button and NewEventInterface from btns[0] and
        // btns[2], removing the click wired above.
        if (noEventList != "")
        {
            string[] nElist = noEventList.Split(',');
            for (int i = 0; i < nElist.Length; i++)
            {
                Transform btn = btns[int.Parse((nElist[i])) - 1];
                if (btn.GetComponent<Button>() != null)
                {
                    Destroy(btn.GetComponent<Button>());
                    Destroy(btn.GetComponent<NewEventInterface>());
                }
                else
                {
                    Destroy(btn.GetComponent<NewEventInterface>());
                }
            }
        }


        if (TheDoor != null)
        {
            NewEventInterface.AddOnEvent(TheDoor, go =>
            {
                if (nextLevel == 0)
                {
                    nextLevel = GameManager.cur_level + 1;
                }
                GameManager.passLevel(nextLevel);
            });
        }

        isInit = true;
    }

    private void Click_ChangeScene(Transform tr)
    {
    }

    public void openMask()
    {
        Util.SetActive(maskObj.gameObject, true);
        timerManager.GetInstance().addTimer(0.3f, heidMask);
    }

    void heidMask(int id, object obj)
    {
        Util.SetActive(maskObj.gameObject, false);
    }

    /// <summary>
    /// Returns the part after the first underscore, or the whole string when there is none: "btn_3"
    /// gives "3", and "a_b_c" gives "b".
    /// </summary>
    string GetItemIndex(string str)
    {
        string[] strs = str.Split('_');

        string index = "";

        if (strs.Length > 1)
        {
            index = strs[1];
        }
        else
        {
            index = strs[0];
        }
        return index;
    }


    /// <summary>
    /// 关闭完成以后是否消失
    /// 检测你所制定的
    /// </summary>
    /// <param name="Overed_Dont_Open_guizi"></param>
    public void changeDontOpenGuizi(string Overed_Dont_Open_guizi)
    {
        // Both "-1" and an empty list do nothing. Entries are 1-based and empty ones are skipped,
        // so "2,,4" hides btns[1] and btns[3].
        if (Overed_Dont_Open_guizi == "-1")
        {
            return;
        }
        if (Overed_Dont_Open_guizi != "")
        {
            print(Overed_Dont_Open_guizi);
            string[] overGuiZi_Dont_Open = Overed_Dont_Open_guizi.Split(',');
            for (int i = 0; i < overGuiZi_Dont_Open.Length; i++)
            {
                if (overGuiZi_Dont_Open[i] == "")
                {
                    continue;
                }
                Util.SetActive(btns[int.Parse(overGuiZi_Dont_Open[i]) - 1].gameObject, false);
            }
        }
    }

    /// <summary>
    /// Takes the same list format as changeDontOpenGuizi but shows the listed buttons.
    /// </summary>
    public void changeOpenGuizi(string Overed_Open_guizi)
    {
        if (Overed_Open_guizi == "-1")
        {
            return;
        }
        if (Overed_Open_guizi != "")
        {
            string[] overGuiZi_Open = Overed_Open_guizi.Split(',');
            for (int i = 0; i < overGuiZi_Open.Length; i++)
            {
                if (overGuiZi_Open[i] == "")
                {
                    continue;
                }
                int index = int.Parse(overGuiZi_Open[i]) - 1;
                Util.SetActive(btns[index].gameObject, true);
            }
        }
    }

    /// <summary>
    /// index is 1-based; 0 is saved before isOvers is updated and listeners are notified.
    /// </summary>
    public void ChangeValueToFlase(int index)
    {
        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level, Cur_scene, index, 0);
        isOvers[index - 1] = false;
        changeValueEvent(index,false);
    }

    /// <summary>
    /// Mirrors ChangeValueToFlase but saves 1 and sets the flag.
    /// </summary>
    public void ChangeValueToTrue(int index)
    {
        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level, Cur_scene, index, 1);
        isOvers[index - 1] = true;
       changeValueEvent(index, true);
    }

    /// <summary>
    /// 只开启一些相关物体
    /// </summary>
    void initData()
    {
        // Save numbers are 1-based, so the saved value for number i goes into isOvers[i - 1].
        for (int i = 1; i <= btns.Length; i++)
        {
            int saved= SQLManager.GetInstance().GetOverGuiZi(GameManager.cur_level, Cur_scene, i);
            bool isOver = false;
            if (saved == 1)
            {
                isOver = true;
            }
            isOvers[i - 1] = isOver;
        }
        // Each child of openGuiziRoot is shown when its saved state is above 0, and its own
        // children are shown only while GetGetItemState reports false for them.
        Transform openGuiziRoot = root.Find("openGuiziRoot");
        for (int i = 0; i < openGuiziRoot.childCount; i++)
        {
            if (SQLManager.GetInstance().GetGuiZiState(openGuiziRoot.GetChild(i).name, GameManager.cur_level, Cur_scene) > 0)
            {
                Util.SetActive(openGuiziRoot.GetChild(i).gameObject, true);
            }
            else
            {
                Util.SetActive(openGuiziRoot.GetChild(i).gameObject, false);
            }
            if (openGuiziRoot.GetChild(i).childCount > 0)
            {
                for (int j = 0; j < openGuiziRoot.GetChild(i).childCount; j++)
                {
                    bool state = SQLManager.GetInstance().GetGetItemState(openGuiziRoot.GetChild(i).GetChild(j).name, GameManager.cur_level);
                    Util.SetActive(openGuiziRoot.GetChild(i).GetChild(j).gameObject, !state);
                }
            }
        }

        // getItemRoot children follow the same rule: shown only while their saved state is false.
        Transform getItemRoot = root.Find("getItemRoot");
        for (int i = 0; i < getItemRoot.childCount; i++)
        {
            bool state = SQLManager.GetInstance().GetGetItemState(getItemRoot.GetChild(i).name, GameManager.cur_level);
            Util.SetActive(getItemRoot.GetChild(i).gameObject, !state);
        }


        // Buttons to show are applied before buttons to hide, so a number in both lists ends
        // hidden.
        changeOpenGuizi(SQLManager.GetInstance().GetAllCanOpenName(GameManager.cur_level, Cur_scene));
        changeDontOpenGuizi(SQLManager.GetInstance().GetAllDontCanOpenName(GameManager.cur_level, Cur_scene));
    }


    /// <summary>
    /// ValueChange is null when nothing has subscribed, so it is raised only when set.
    /// </summary>
    void changeValueEvent(int index, bool value)
    {
      if(ValueChange != null)
        {
            ValueChange(index, value);
        }
    }
}
