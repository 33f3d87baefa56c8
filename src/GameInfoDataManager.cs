/*
 * Saves per-level game progress in Unity PlayerPrefs, through one component that is created on
 * first request and kept alive across scene loads. Most categories (operations, cabinets, placed
 * items, picked-up items) work the same way: a comma-joined list of names is stored under a
 * per-level key, sometimes also per scene, and each name has its own 0/1 integer key. The Change
 * methods add the name to the list on first use and then write the flag, and the Get methods check
 * the list before reading the flag. Inventories are plain comma-joined lists that grow by
 * appending and shrink through deleData. deleLevelData resets a level: it reads each name list to
 * find the flag keys, deletes those flags, deletes the list, and also asks SQLManager to clear
 * that level; many methods treat a level of 10000 as GameManager.cur_level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameInfoDataManager : MonoBehaviour
{
    /// <summary>
    /// Maps a level number to the distinct keys passed to RegisterDataKey for it. It lives only in
    /// memory, so a new instance starts with it empty.
    /// </summary>
    private Dictionary<int, ArrayList> data = new Dictionary<int, ArrayList>();

    private static GameInfoDataManager instance;

    /// <summary>
    /// Returns the stored instance, or builds a GameObject named GameInfoDataManager and adds this
    /// component to it. instance is set only here, so a copy of the component placed in a scene by
    /// hand is not found, and a second object is created.
    /// </summary>
    public static GameInfoDataManager GetInstance()
    {
        if (instance == null)
        {
            GameObject gameObject = new GameObject();
            gameObject.name = "GameInfoDataManager";
            instance = gameObject.AddComponent(typeof(GameInfoDataManager)) as GameInfoDataManager;
        }
        return instance;
    }

    /// <summary>
    /// 注册需要储存的数据名(用来会多个关卡的道具进行删除,仅供手机走查阶段使用)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="level"></param>
    public void RegisterDataKey(string key, int level)
    {
        // A key is added only if the level's list lacks it, so repeated registrations leave one
        // entry. A level seen for the first time gets a new list holding just this key.
        if (data.ContainsKey(level))
        {
            if (!data[level].Contains(key))
            {
                data[level].Add(key);
            }
        }
        else
        {
            ArrayList arr = new ArrayList();
            arr.Add(key);
            data.Add(level, arr);
        }
    }

    //获取对象索引
    public string GetItemIndex(string str)
    {
        // Takes the second '_'-separated part when there is one: 'Box_07_1' gives '07'. A name
        // with no underscore is returned whole, and so is the empty string, because Split then
        // yields a single empty part.
        string[] guiziInfor = str.Split('_');
        string strIndex = "";//箱子索引_XiangZi00_1引用的
        if (guiziInfor.Length > 1)
        {
            strIndex = guiziInfor[1];
        }
        else
        {
            strIndex = guiziInfor[0];
        }
        return strIndex;
    }

    /// <summary>
    /// 通过查询Key,获得广子状态
    /// </summary>
    /// <param name="key"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public object GetDataByKey(string key, string type = "int")
    {
        // Any other type name returns null rather than throwing. A key that was never saved reads
        // back as 0 or the empty string, so it cannot be told apart from a stored 0 or a stored
        // empty string.
        switch (type)
        {
            case "int":
                return PlayerPrefs.GetInt(key, 0);
            case "string":
                return PlayerPrefs.GetString(key, "");
            default:
                return null;
        }
    }

    /// <summary>
    /// 存储数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="type"></param>
    public void SaveDataByKey(string key, object info, string type = "int")
    {
        // info must be a boxed int for 'int' and a string for 'string'; anything else throws
        // InvalidCastException at the cast. Any other type name writes nothing.
        switch (type)
        {
            case "int":
                PlayerPrefs.SetInt(key, (int)info);
                break;
            case "string":
                PlayerPrefs.SetString(key, (string)info);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 根据关卡次数删除当前关卡数据
    /// </summary>
    /// <param name="level"></param>
    public void deleLevelData(int level)
    {
        //数据库存储--里面有关于道具和箱子的所有信息数据
        SQLManager.GetInstance().DeleAllData(level);

        #region  道符状态
        // Clears item flags 1 through 21 of this level. Flags with higher indices keep their
        // values.
        for (int i = 1; i < 22; i++)
        {

            PlayerPrefs.DeleteKey("L" + level + "_GetItem" + i);

        }

        PlayerPrefs.DeleteKey("isPassLevel" + level);

        PlayerPrefs.DeleteKey("Inventory" + level);

        PlayerPrefs.DeleteKey("DontDestoryInventory" + level);
        #endregion

        #region  解密信息状态清空
        // Clears puzzle page keys 0 to 29 for this level.
        for (int i = 0; i < 30; i++)
        {
            PlayerPrefs.DeleteKey("PageOpOver" + level + "_" + i);
        }
        #endregion

        #region   物体状态信息清空
        //1取出所有名字
        //2循环取出PP的状态
        //3设为0
        for (int j = 1; j < 6; j++)
        {
            // For each scene 1 to 5, removes three flag families with indices 1 to 21. Scene and
            // index are joined with no separator, so scene 2 with index 13 gives the suffix '213'.
            for (int i = 1; i < 22; i++)
            {
                PlayerPrefs.DeleteKey("L" + level + "_OverGuiZi" + j + i);
                PlayerPrefs.DeleteKey("L" + level + "_GuiZiOpen" + j + i);
                PlayerPrefs.DeleteKey("L" + level + "_OverEvent" + j + i);
            }

            PlayerPrefs.DeleteKey("AllCanOpenName" + j + level);

            // The cabinet name list is read before its own key is deleted below, because each
            // cabinet flag key is built from a name in that list. Deleting the list first would
            // leave those flags behind.
            string reStr = GetAllGuiziName(level, j);//箱子
            string[] strArr = reStr.Split(',');
            for (int i = 0; i < strArr.Length; i++)
            {
                // An empty list splits into one empty string, and this check skips it.
                if (strArr[i] != "")
                {
                    PlayerPrefs.DeleteKey("L" + level + j + strArr[i]);
                }
            }
            PlayerPrefs.DeleteKey("GuiziState" + j + level);//箱子

            // These two lists are dropped outright; no per-name flags are built from them.
            PlayerPrefs.DeleteKey("AllDontCanOpenName" + j + level);//假箱子
            PlayerPrefs.DeleteKey("AllShowOBJName" + j + level);//假箱子

            // The put-item state keys carry the scene index, so each scene's list is read before
            // it is deleted.
            string[] putArr = GetAllPutItemName(j, level).Split(',');
            for (int i = 0; i < putArr.Length; i++)
            {
                if (putArr[i] != "")
                {
                    PlayerPrefs.DeleteKey("L" + level + "PutItemState_" + j + putArr[i]);
                }
            }
            PlayerPrefs.DeleteKey("AllPutItemName" + j + level);//放置

        }

        // Picked-up item names are kept per level, not per scene, so they are cleared once after
        // the scene loop. Again the list is read before its key goes.
        string getReStr = GetAllGetItemName(level);
        // Writes the list to the Unity console before clearing it.
        print(getReStr);
        string[] gerArr = getReStr.Split(',');
        for (int i = 0; i < gerArr.Length; i++)
        {
            if (gerArr[i] != "")
            {
                PlayerPrefs.DeleteKey("L" + level + "GetItemState_" + gerArr[i]);
            }
        }

        PlayerPrefs.DeleteKey("AllGetItemName" + level);

        //opstate
        string[] opArr = GetAllOPName(level).Split(',');
        // Operation flags are cleared the same way: allOPState is read here and removed only after
        // every listed flag is gone.
        for (int i = 0; i < opArr.Length; i++)
        {
            if (opArr[i] != "")
            {
                PlayerPrefs.DeleteKey("L" + level + "OP" + opArr[i]);
            }
        }

        PlayerPrefs.DeleteKey("allOPState" + level);

        #endregion
    }

    #region  EventStateManager
    /*所有Op*/
    /// <summary>
    /// 取得OP地所有名字
    /// </summary>
    /// <returns></returns>
    public string GetAllOPName(int level)
    {
        return PlayerPrefs.GetString("allOPState" + level, "");
    }
    /// <summary>
    /// 设置oP的所有名字
    /// </summary>
    /// <param name="str"></param>
    public void SetAllOPName(int level, string str)
    {
        PlayerPrefs.SetString("allOPState" + level, str);
    }

    /// <summary>
    /// Appends with no duplicate check; ChangeOPState makes that check before calling.
    /// </summary>
    private void addOpName(string opName, int level = 10000)
    {
        if (level == 10000)
        {
            // 10000 is the sentinel for the current level, so a level numbered 10000 can't be
            // passed directly.
            level = GameManager.cur_level;
        }
        string reStr = GetAllOPName(level);
        if (reStr != "")
        {
            reStr += "," + opName;
        }
        else
        {
            reStr = opName;
        }
        SetAllOPName(level, reStr);
    }
    public void ChangeOPState(string opName, bool open, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // Array.IndexOf on the split list needs an exact match, so 'Door1' is still added when
        // only 'Door10' is listed.
        if (System.Array.IndexOf(GetAllOPName(level).Split(','), opName) < 0)
        {
            addOpName(opName, level);
        }
        if (open)
        {
            // Only 1 or 0 is ever stored here, which leaves 3 free as the never-set marker that
            // GetOPState relies on.
            PlayerPrefs.SetInt("L" + level + "OP" + opName, 1);
        }
        else
        {
            PlayerPrefs.SetInt("L" + level + "OP" + opName, 0);
        }

    }
    /// <param name="opName"></param>
    /// <param name="Def">初始状态</param>
    public bool GetOPState(string opName, bool Def, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // 3 means no saved value, and then the caller's Def decides. A stored 1 gives true and any
        // other stored value gives false. Example: an operation never changed and read with
        // Def=true returns true; after ChangeOPState(name, false) it returns false.
        int state = PlayerPrefs.GetInt("L" + level + "OP" + opName, 3);
        if (state == 1)
        {
            return true;
        }
        else if (state == 3)
        {
            if (Def)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    #endregion


    #region   广子状态
    /*箱子的所有名字*/
    public string GetAllGuiziName(int level, int cru_scene)
    {
        // The key joins scene and then level: scene 2 of level 3 reads 'GuiziState23'.
        return PlayerPrefs.GetString("GuiziState" + cru_scene + level, "");
    }

    public void SetAllGuiziName(int level, int cru_scene, string str)

    {
        PlayerPrefs.SetString("GuiziState" + cru_scene + level, str);
    }

    private void addGuiziName(string guiziName, int cru_scene, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        string reStr = GetAllGuiziName(level, cru_scene);
        if (reStr != "")
        {
            reStr += "," + guiziName;
        }
        else
        {
            reStr = guiziName;
        }
        SetAllGuiziName(level, cru_scene, reStr);
    }

    /// <summary>
    /// 改变广子状态
    /// </summary>
    /// <param name="guiziName"></param>
    /// <param name="open"></param>
    public void ChangeGuiZiState(string guiziName, int cru_scene, bool open, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // An exact-match check, so each cabinet name is listed once however often its state
        // changes.
        if (System.Array.IndexOf(GetAllGuiziName(level, cru_scene).Split(','), guiziName) < 0)
        {
            addGuiziName(guiziName, cru_scene, level);
        }
        if (open)
        {
            // The flag key has no separators: level 3, scene 2, name 'box' gives 'L32box'.
            // deleLevelData rebuilds the same key from the listed names.
            PlayerPrefs.SetInt("L" + level + cru_scene + guiziName, 1);
        }
        else
        {
            PlayerPrefs.SetInt("L" + level + cru_scene + guiziName, 0);
        }

    }

    public bool GetGuiZiState(string guiziName, int cru_scene, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // string.Contains tests for a substring of the whole list, so 'box1' passes when only
        // 'box12' is listed. The flag read below then returns false unless the key for 'box1'
        // itself holds 1.
        if (!GetAllGuiziName(level, cru_scene).Contains(guiziName))
        {
            return false;
        }
        if (PlayerPrefs.GetInt("L" + level + cru_scene + guiziName, 0) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion




    #region 假广子
    /// <summary>
    /// 不可以开的箱子的所有名字
    /// </summary>
    /// <returns></returns>
    public string GetAllDontCanOpenName(int level, int sceneIndex)
    {
        return PlayerPrefs.GetString("AllDontCanOpenName" + sceneIndex + level, "");
    }
    public void SetAllDontCanOpenName(int level, int sceneIndex, string str)
    {
        PlayerPrefs.SetString("AllDontCanOpenName" + sceneIndex + level, str);
    }
    public void addDontCanOpenName(string DontCanOpen, int sceneIndex, int levelIndex = 0)
    {
        // Here 0, not 10000, selects the current level, so level 0 cannot be addressed directly.
        if (levelIndex == 0)
        {
            levelIndex = GameManager.cur_level;
        }
        // Appends with no duplicate check: calling twice with the same name lists it twice.
        string reStr = GetAllDontCanOpenName(levelIndex, sceneIndex);
        if (reStr != "")
        {
            reStr += "," + DontCanOpen;
        }
        else
        {
            reStr = DontCanOpen;
        }
        SetAllDontCanOpenName(levelIndex, sceneIndex, reStr);
    }


    /// <summary>
    /// 可以开的箱子的所有名字
    /// </summary>
    /// <returns></returns>
    public string GetAllCanOpenName(int level, int sceneIndex)
    {
        return PlayerPrefs.GetString("AllCanOpenName" + sceneIndex + level, "");
    }
    public void SetAllCanOpenName(int level, int sceneIndex, string str)
    {
        PlayerPrefs.SetString("AllCanOpenName" + sceneIndex + level, str);
    }
    public void addCanOpenName(string CanOpen, int sceneIndex, int levelIndex = 0)
    {
        if (levelIndex == 0)
        {
            levelIndex = GameManager.cur_level;
        }
        string reStr = GetAllCanOpenName(levelIndex, sceneIndex);
        if (reStr != "")
        {
            reStr += "," + CanOpen;
        }
        else
        {
            reStr = CanOpen;
        }
        SetAllCanOpenName(levelIndex, sceneIndex, reStr);
    }
    /*假箱子idName的所有名字*/
    public string GetAllShowOBJName(int level, int sceneIndex)
    {
        return PlayerPrefs.GetString("AllShowOBJName" + sceneIndex + level, "");
    }

    public void SetAllShowOBJName(int level, int sceneIndex, string str)

    {
        PlayerPrefs.SetString("AllShowOBJName" + sceneIndex + level, str);
    }

    /// <summary>
    /// Always writes to the current level; there is no level parameter.
    /// </summary>
    public void addAllShowOBJName(string ShowOBJName, int sceneIndex)
    {
        string reStr = GetAllShowOBJName(GameManager.cur_level, sceneIndex);
        if (reStr != "")
        {
            reStr += "," + ShowOBJName;
        }
        else
        {
            reStr = ShowOBJName;
        }
        SetAllShowOBJName(GameManager.cur_level, sceneIndex, reStr);
    }


    #endregion 假广子


    #region   场景物体放置状态

    /// <summary>
    /// 存储场景道具状态索引
    /// </summary>
    /// <returns></returns>
    public string GetAllPutItemName(int sceneIndex, int level = 10000)
    {
        // The sentinel applies to reads as well, so a call with only the scene index reads the
        // current level.
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }

        return PlayerPrefs.GetString("AllPutItemName" + sceneIndex + level, "");
    }
    public void SetAllPutItemName(string str, int sceneIndex, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        PlayerPrefs.SetString("AllPutItemName" + sceneIndex + level, str);
    }

    private void addPutItemName(string ItemName, int sceneIndex, int level)
    {
        string reStr = GetAllPutItemName(sceneIndex, level);
        if (reStr != "")
        {
            reStr += "," + ItemName;
        }
        else
        {
            reStr = ItemName;
        }
        SetAllPutItemName(reStr, sceneIndex, level);
    }
    public void ChangePutItemState(string ItemName, int sceneIndex, bool isPut, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // Registers the name only on an exact miss, so the list that deleLevelData walks holds
        // each placed item once.
        if (System.Array.IndexOf(GetAllPutItemName(sceneIndex, level).Split(','), ItemName) < 0)
        {
            addPutItemName(ItemName, sceneIndex, level);
        }
        if (isPut)
        {
            // Example key: level 3, scene 2, item 'lamp' gives 'L3PutItemState_2lamp', the same
            // form deleLevelData removes.
            PlayerPrefs.SetInt("L" + level + "PutItemState_" + sceneIndex + ItemName, 1);
        }
        else
        {
            PlayerPrefs.SetInt("L" + level + "PutItemState_" + sceneIndex + ItemName, 0);
        }

    }

    public bool GetPutItemState(string ItemName, int sceneIndex, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // The same substring test as for cabinets, followed by the exact flag read.
        if (!GetAllPutItemName(sceneIndex, level).Contains(ItemName))
        {
            return false;
        }
        if (PlayerPrefs.GetInt("L" + level + "PutItemState_" + sceneIndex + ItemName, 0) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion


    //帆船上的物品
    public void ChangePutItemState_canGet(int index, string allItems, int sceneIndex, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // Logs the key on every call. The value is any string the caller supplies, stored under
        // level, slot index and scene index joined without separators. deleLevelData does not
        // remove these keys.
        print("L" + level + "PutItemState_canGet_" + index + sceneIndex);
        PlayerPrefs.SetString("L" + level + "PutItemState_canGet_" + index + sceneIndex, allItems);
    }
    public string GetPutItemState_canGet(int index, int sceneIndex, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        print("L" + level + "PutItemState_canGet_" + index + sceneIndex);
        return PlayerPrefs.GetString("L" + level + "PutItemState_canGet_" + index + sceneIndex, "");
    }

    #region 道具状态
    public string GetAllGetItemName(int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        return PlayerPrefs.GetString("AllGetItemName" + level, "");
    }
    public void SetAllGetItemName(string str, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        PlayerPrefs.SetString("AllGetItemName" + level, str);
    }

    private void addGetItemName(string itemName, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        string reStr = GetAllGetItemName(level);
        if (reStr != "")
        {
            reStr += "," + itemName;
        }
        else
        {
            reStr = itemName;
        }
        SetAllGetItemName(reStr, level);
    }
    public void ChangeGetItemState(string ItemName, bool isGet, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // Registers the name on first use whether or not the item is being marked as got.
        if (System.Array.IndexOf(GetAllGetItemName(level).Split(','), ItemName) < 0)
        {
            addGetItemName(ItemName, level);
        }
        // When isGet is false, nothing is written, so an item once marked as got stays got until
        // deleLevelData removes its key.
        if (isGet)
        {
            PlayerPrefs.SetInt("L" + level + "GetItemState_" + ItemName, 1);
        }
    }
    public bool GetGetItemState(string ItemName, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // Substring test on the list, then the exact flag read with 0 as the default.
        if (!GetAllGetItemName(level).Contains(ItemName))
        {
            return false;
        }
        if (PlayerPrefs.GetInt("L" + level + "GetItemState_" + ItemName, 0) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region 道具管理
    /// <summary>
    /// 保存道具
    /// </summary>
    /// <param name="itemName"></param>
    public void saveInventory(string itemName, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // Appends with no duplicate check, so saving one item twice stores it twice; deleData
        // later removes every copy at once.
        string reStr = GetInventory(level);
        if (reStr != "")
        {
            reStr = reStr + "," + itemName;
        }
        else
        {
            reStr = itemName;
        }
        PlayerPrefs.SetString("Inventory" + level, reStr);
    }
    /// <summary>
    /// 获取道具
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetInventory(int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        return PlayerPrefs.GetString("Inventory" + level, "");
    }

    /// <summary>
    /// 删除道具
    /// </summary>
    /// <param name="level"></param>
    /// <param name="itemName"></param>
    /// <returns></returns>
    private bool deleInventory(string itemName, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        string reStr = GetInventory(level);
        // deleData returns the list without the item. An unchanged string means the item was not
        // held, and then nothing is written and false is returned.
        string reStr1 = deleData(reStr, itemName);
        if (reStr != reStr1)
        {
            PlayerPrefs.SetString("Inventory" + level, reStr1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="level"></param>
    /// <param name="itemName"></param>
    /// <returns></returns>
    public bool useInventory(string itemName, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        // Succeeds only when the item was present and removed from this level's list.
        if (deleInventory(itemName, level))
        {
            return true;
        }
        return false;
    }

    /*------------------*/

    /// <summary>
    /// 保存道具
    /// </summary>
    /// <param name="itemName"></param>
    public void saveDontDestoryInventory(string itemName, int level = 10000)
    {
        if (level == 10000)
        {
            level = GameManager.cur_level;
        }
        string reStr = GetDontDestoryInventory(level);
        if (reStr != "")
        {
            reStr = reStr + "," + itemName;
        }
        else
        {
            reStr = itemName;
        }
        PlayerPrefs.SetString("DontDestoryInventory" + level, reStr);
    }

    public bool deleDontDestoryInventory(int level, string itemName)
    {
        // Unlike its neighbours, this takes the level as a required first argument;
        // useDontDestoryInventory supplies each level in turn.
        string reStr = GetDontDestoryInventory(level);

        string reStr1 = deleData(reStr, itemName);
        if (reStr != reStr1)
        {
            PlayerPrefs.SetString("DontDestoryInventory" + level, reStr1);
            return true;
        }
        return false;
    }

    public bool useDontDestoryInventory(string itemName)
    {
        // Tries levels 1 to Max_level in order and stops at the first level whose list held the
        // item, so copies kept under later levels remain.
        for (int i = 0; i < GameManager.Max_level; i++)
        {
            if (deleDontDestoryInventory(i + 1, itemName))
            {
                return true;
            }
        }
        return false;
    }

    string[] level7Items = { "L3_jiez_hi", "L3_RoomKey", "L3_tiekuai", "L3_chuizi", "L3_kong", "L3_man", "L3_tiekuai", "L3_zhuang" };

    /// <summary>
    /// 获取道具
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetDontDestoryInventory(int level = 1000)
    {
        // This method alone uses 1000 as its current-level sentinel: passing 1000 reads the
        // current level, while passing 10000 reads the key for level 10000.
        if (level == 1000)
        {
            level = GameManager.cur_level;
        }
        return PlayerPrefs.GetString("DontDestoryInventory" + level, "");
    }


    /// <summary>
    /// 数据删除
    /// </summary>
    /// <param name="oldData"></param>
    /// <param name="seleData"></param>
    /// <returns></returns>
    public string deleData(string oldData, string seleData)
    {
        // Removes every entry equal to seleData and joins the rest with commas: 'a,b,a' minus 'a'
        // gives 'b', and an empty input gives the empty string. Empty entries at the start are
        // dropped by the join, so ',x' becomes 'x'.
        string[] StrArr = oldData.Split(',');
        string reStr = "";
        ArrayList arr = new ArrayList();
        for (int i = 0; i < StrArr.Length; i++)
        {
            if (StrArr[i] != seleData)
            {
                arr.Add(StrArr[i]);
            }
        }
        for (int i = 0; i < arr.Count; i++)
        {
            if (reStr == "")
            {
                reStr = (string)arr[i];
            }
            else
            {
                reStr = reStr + "," + ((string)arr[i]);
            }
        }
        return reStr;
    }

    /// <summary>
    /// 获取关卡里的所有DontDestoryItems
    /// </summary>
    /// <returns></returns>
    public string GetAllDontDestoryInventory()
    {
        string Restr = "";
        // Joins the lists of levels 1 to Max_level in level order and skips empty ones, so no
        // stray commas appear between them.
        for (int i = 0; i < GameManager.Max_level; i++)
        {
            string levelItems = PlayerPrefs.GetString("DontDestoryInventory" + (i + 1), "");
            if (levelItems != "")
            {
                if (Restr == "")
                {
                    Restr = levelItems;
                }
                else
                {
                    Restr = Restr + "," + levelItems;
                }
            }
        }
        return Restr;
    }




    #endregion

    void Start()
    {
        // Keeps the object alive across scene loads, so later GetInstance calls find the same
        // instance. This runs in Start, which comes after GetInstance has already returned.
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {

    }
}
