/*
 * Acts as the scene-wide hub for a game scene: on Awake it publishes itself through the static
 * instance, opens the panel for the current scene and shows any pending talk, and on Start it
 * refills the inventory UI from saved data and opens the scene's entry panel. Panels are loaded
 * from a folder built from GameManager.cur_level, and showing, going back and hiding are passed
 * through to PanelManager. Items flow through uiManager.instance, while the selected item is held
 * in seleOBJ, set by onSelectItem and read by the magnifier, use and clear actions. Two
 * string-keyed registries let other objects publish and look up GameObjects by name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class gameSceneManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so other scripts can reach this manager only after its Awake has run; a second
    /// manager overwrites it.
    /// </summary>
    public static gameSceneManager instance;
    public Transform uiRoot;
    public Transform sceneRoot;
    public Transform txRoot;
    public Transform animRoot;
    public Transform talkRoot;
    public GameObject UIPanel;

    private GameObject seleOBJ;//当前选择的obj
    private GameObject itemShowPanel;
    /// <summary>
    /// Name of the panel to open on entry, taken from GameManager in Awake and read in Start; it
    /// stays empty when level 122 skips that step, so Start opens nothing.
    /// </summary>
    private string nowTX = "";//进入当前场景需要播放的特效TX++
    public int cruLevel = 1;
    /// <summary>
    /// Each registry keeps the last object stored per key; lookups return null for missing keys and
    /// for entries whose object has been destroyed, since Unity objects compare equal to null after
    /// Destroy.
    /// </summary>
    public Dictionary<string, GameObject> GlobalOBJ = new Dictionary<string, GameObject>();
    public Dictionary<string, GameObject> GlobalOP = new Dictionary<string, GameObject>();

    void Awake()
    {
        instance = this;
        // Level 122 skips opening the scene panel and the loadOver call; the pending-talk check
        // below still runs for it.
        if (GameManager.cur_level != 122)
        {
            // A current scene of 3 gives the panel name scene3, which showPanel looks up under the
            // game{cur_level}/scene/ folder.
            string _curName = "scene" + GameManager.GetInstance().GetCurScene();
            nowTX = GameManager.GetInstance().GetCurSceneTX();
            showPanel(_curName);
            GameManager.GetInstance().loadOver();
        }
        // A nonzero talk id saved under this key is shown once on scene entry and then deleted, so
        // it does not repeat on the next load.
        int talkID = PlayerPrefs.GetInt("deadToLiveTalkId", 0);
        if (talkID != 0)
        {
            GameManager.GetInstance().showTalk(talkID, null, "Canvas_talk/Root");
            PlayerPrefs.DeleteKey("deadToLiveTalkId");
        }
    }
    void Start()
    {
        // Rebuilds the inventory UI from stored entries; empty strings are slots without an item
        // and are skipped, and the cast expects every entry to be a string.
        ArrayList _data = SQLManager.GetInstance().GetInventory();
        for (int i = 0; i < _data.Count; i++)
        {
            if ((string)_data[i] != "")
                uiManager.instance.initAddItem((string)_data[i]);
        }

        //播放进入字节的特效
        if (nowTX.Contains("scene") == false && nowTX != "")
        {
            // A name containing Event is loaded with heidLastPanel false and stored in uiManager's
            // allShowObj under its name; any other is loaded with heidLastPanel true and
            // aotodestory false.
            if (nowTX.Contains("Event"))
            {
                GameObject go = showPanel(nowTX, false);
                uiManager.instance.allShowObj[nowTX] = go;
            }
            else
            {
                showPanel(nowTX, true, false);
            }
        }
    }
    //播放背景音乐
    IEnumerator playMainMusic()
    {
        yield return new WaitForSeconds(1f);
        audioManager.GetInstance().PlayMainMuisc("music/mainMusic");
    }
    //用于注册全局OBJ
    public void registerGlobalOBJ(string keyName, GameObject obj)
    {
        if (GlobalOBJ.ContainsKey(keyName))
        {
            print("已经存在相同KEY,已经替换");
            GlobalOBJ[keyName] = obj;
        }
        else
        {
            GlobalOBJ.Add(keyName, obj);
        }
    }
    public GameObject FindGlobalOBJ(string keyName)
    {
        if (GlobalOBJ.ContainsKey(keyName) && GlobalOBJ[keyName] != null)
            return GlobalOBJ[keyName];
        return null;
    }
    //用于注册OP
    public void registerGlobalOP(string keyName, GameObject obj)
    {
        if (GlobalOP.ContainsKey(keyName))
        {
            print("已经存在相同KEY,已经替换");
            GlobalOP[keyName] = obj;
        }
        else
        {
            GlobalOP.Add(keyName, obj);
        }
    }
    public GameObject FindGlobalOP(string keyName)
    {
        if (GlobalOP.ContainsKey(keyName) && GlobalOP[keyName] != null)
            return GlobalOP[keyName];
        return null;
    }
    //获取物体
    public void getItem(string name)
    {
        //添加音效
        audioManager.GetInstance().PlaySoundEffect("music/getItem");
        uiManager.instance.addItem(name);
    }
    /// <summary>
    /// Adds the item without the pickup sound, whatever value noSound has.
    /// </summary>
    public void getItem(string name, bool noSound)
    {
        uiManager.instance.addItem(name);
    }
    public void getItem(Transform item, string itemName, int useTimes = 1)
    {
        // Returns early with a message when uiManager has no instance yet, since the call below
        // needs it.
        if (!uiManager.instance)
        {
            print("请初始化uiManager！");
            return;
        }
        uiManager.instance.GetItem(item, itemName, useTimes);
    }

    /*
     显示物体
     */
    public GameObject showPanel(string panelName, bool heidLastPanel = true, bool aotodestory = true)
    {
        // Panels are resolved by folder and name, e.g. level 2 and the name itemShow give the
        // folder game2/scene/ and the name itemShow.
        return PanelManager.GetInstance().Load("game" + GameManager.cur_level + "/scene/", panelName, heidLastPanel, aotodestory);
    }
    /*
     显示上一个物体
     dele:是否删除
     */
    public void lastPanel(bool showInit = false, bool dele = false)
    {
        PanelManager.GetInstance().lastPanel(showInit, dele);
    }

    /*
     隐藏当前界面
     */
    public void heidPanel(bool dele = false)
    {
        PanelManager.GetInstance().heidPanel(dele);
    }


    /// <summary>
    /// Leaving the scene notifies GameManager and destroys the resource pool's GameObject along
    /// with this manager.
    /// </summary>
    void OnDestroy()
    {
        GameManager.GetInstance().levelGameScene();
        Destroy(resoursesPool.GetInstance().gameObject);
    }
    public GameObject GetSelectOBJ()
    {
        if (seleOBJ != null)
        {
            return seleOBJ;
        }
        else
        {
            return null;
        }
    }
    public void onMagnifierClick()
    {
        if (seleOBJ != null)
        {
            lookItem();
        }
    }
    /*查看物体*/
    private void lookItem()
    {
        if (itemShowPanel == null)
        {
            itemShowPanel = showPanel("itemShow");
            itemShowPanel.gameObject.SendMessage("showItem", seleOBJ.name);
        }
        if (itemShowPanel != null)
        {
            itemShowPanel.gameObject.SendMessage("showItem", seleOBJ.name);
        }
    }

    /*使用物体*/
    public void useItem(string name, bool voide = true)
    {
        print("使用--" + name);
        uiManager.instance.deleItem(name);
        if (voide)
            audioManager.GetInstance().PlaySoundEffect("music/useItem");
        onSelectItem(null);
    }
    /*
    --选择物体（传OBJ 清空选中的物体）
    */
    public void onSelectItem(GameObject go)
    {
        if (go != null)
        {
            print("设置选中道具---" + go.name);
        }
        else
        {
            print("清空选中道具");
        }
        seleOBJ = go;

    }
    /*
    --清空物体*/

    public void ClearselectItem()
    {
        uiManager.instance.clearSeleObj(seleOBJ);
        onSelectItem(null);
    }
}
