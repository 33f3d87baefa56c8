/*
 * Persists per-level, per-scene game progress as strings through the SQLiteTT singleton. Each
 * value is addressed by a composite key built as "L" + level + scene + name + index. It is stored
 * as that same key followed by '|' and the value text, and GetDataByKey strips the prefix off
 * again. Typed helpers build 0/1 flags, integers, free strings and comma-separated name lists on
 * this layout, with "-1" standing for an absent entry. Inventory and wipe calls pass straight
 * through to SQLiteTT.
 */
using SQLiter;
using System;
using System.Collections;
using UnityEngine;

public class SQLManager : MonoBehaviour
{
    private static SQLManager instance;

    /// <summary>
    /// Lazily creates a GameObject named SQLManager that carries this component on the first call;
    /// later calls return that same instance.
    /// </summary>
    public static SQLManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject
            {
                name = "SQLManager"
            }.AddComponent(typeof(SQLManager)) as SQLManager;
        }
        return instance;
    }

    private void Start()
    {
    }

    public void SaveDataByKey(string key, int level, int scene, int index, int value = 0)
    {
        string valueText = "";
        if (value == 0)
        {
            valueText = "0";
        }
        else
        {
            valueText = value + "";
        }
        // Example: key "_OverGuiZi", level 1, scene 2, index 3 and value 5 give the key
        // "L12_OverGuiZi3" and the stored text "L12_OverGuiZi3|5". Both branches above produce the
        // plain decimal form of value.
        SQLiteTT.Instance.AddData("L" + level + scene + key + index, level, scene, "L" + level + scene + key + index + "|" + valueText);
    }

    public void SaveDataByKey(string key, int level, int scene, int index, string value)
    {
        SQLiteTT.Instance.AddData("L" + level + scene + key + index, level, scene, "L" + level + scene + key + index + "|" + value);
    }

    /// <summary>
    /// Reads the stored "key|value" text and returns the segment after the first '|'. A "-1" result
    /// from SQLiteTT is returned unchanged, so callers can treat it as no saved entry.
    /// </summary>
    public string GetDataByKey(string key, int level, int scene, int index)
    {
        string value = SQLiteTT.Instance.GetValue("L" + level + scene + key + index);
        if (value == "-1")
        {
            return value;
        }
        return value.Split(new char[]
        {
            '|'
        })[1];
    }

    /// <summary>
    /// Stores an integer progress value per level, scene and index; GetOverGuiZi parses it back and
    /// returns -1 when nothing is saved.
    /// </summary>
    public void SaveOverGuiZi(int level, int scene, int index, int value)
    {
        this.SaveDataByKey("_OverGuiZi", level, scene, index, value);
    }

    public int GetOverGuiZi(int level, int scene, int index)
    {
        string dataByKey = this.GetDataByKey("_OverGuiZi", level, scene, index);
        if (dataByKey == "-1")
        {
            return -1;
        }
        return int.Parse(dataByKey);
    }

    /// <summary>
    /// Flags are stored under index 0, as 1 for open and 0 for closed; GetGuiZiState reads the same
    /// key and returns -1 when nothing was saved.
    /// </summary>
    public void ChangeGuiZiState(int guiziName, int level, int scene, bool open)
    {
        if (open)
        {
            this.SaveDataByKey("_GuiZiState_" + guiziName, level, scene, 0, 1);
            return;
        }
        this.SaveDataByKey("_GuiZiState_" + guiziName, level, scene, 0, 0);
    }

    public int GetGuiZiState(string guiziName, int level, int scene)
    {
        string dataByKey = this.GetDataByKey("_GuiZiState_" + guiziName, level, scene, 0);
        if (dataByKey == "-1")
        {
            return -1;
        }
        return int.Parse(dataByKey);
    }

    /// <summary>
    /// True only when the saved text is exactly "1", so an absent entry ("-1") counts as not
    /// obtained. The scene part of the key is fixed at 0.
    /// </summary>
    public bool GetGetItemState(string itemName, int level)
    {
        return this.GetDataByKey("_GetItemState_" + itemName, level, 0, 0) == "1";
    }
    /// <summary>
    /// Only records that an item was obtained; isGet false leaves any saved flag untouched.
    /// </summary>
    public void ChangeGetItemState(string ItemName, int level, bool isGet)
    {
        if (isGet)
        {
            this.SaveDataByKey("_GetItemState_" + ItemName, level, 0, 0, 1);
        }
    }

    public int GetOverEvent(int level, int scene, int index)
    {
        string dataByKey = this.GetDataByKey("_OverEvent", level, scene, index);
        if (dataByKey == "-1")
        {
            return -1;
        }
        return int.Parse(dataByKey);
    }

    public void ChangePutItemState_canGet(string keyName, int level, int scene, string allItems)
    {
        this.SaveDataByKey("PutItemState_canGet_" + keyName, level, scene, 0, allItems);
    }

    /// <summary>
    /// defValue replaces a missing entry only when it is non-empty; with the default empty
    /// defValue, a missing entry comes back as "-1".
    /// </summary>
    public string GetPutItemState_canGet(string keyName, int level, int scene, string defValue = "")
    {
        string dataByKey = this.GetDataByKey("PutItemState_canGet_" + keyName, level, scene, 0);
        if (dataByKey == "-1" && defValue != "")
        {
            return defValue;
        }
        return dataByKey;
    }

    public bool GetPutItemState(string ItemName, int level, int scene)
    {
        return this.GetDataByKey("_PutItemState_" + ItemName, level, scene, 0) == "1";
    }

    public void ChangePutItemState(string ItemName, int level, int scene, bool isPut)
    {
        if (isPut)
        {
            this.SaveDataByKey("_PutItemState_" + ItemName, level, scene, 0, 1);
            return;
        }
        this.SaveDataByKey("_PutItemState_" + ItemName, level, scene, 0, 0);
    }

    public string GetAllCanOpenName(int level, int scene)
    {
        return this.GetDataByKey("AllCanOpenName", level, scene, 0);
    }

    /// <summary>
    /// Writes the layout GetDataByKey reads with the name "AllCanOpenName" and index 0; for
    /// example, level 2 and scene 1 give "L21AllCanOpenName0".
    /// </summary>
    public void SetAllCanOpenName(int level, int scene, string str)
    {
        SQLiteTT.Instance.AddData("L" + level + scene + "AllCanOpenName" + 0, level, scene, "L" + level + scene + "AllCanOpenName" + 0 + "|" + str);
    }

    /// <summary>
    /// Matches each comma-separated entry exactly, so "a1" is not found in "a10,b".
    /// </summary>
    private bool isContainsValue(string st1, string key)
    {
        string[] entries = st1.Split(new char[]
        {
            ','
        });
        foreach (string entry in entries)
        {
            if (entry == key)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Moves a name into the can-open list. It is first removed from the can't-open list, so a name
    /// sits in at most one of the two lists. A missing list ("-1") starts fresh with just this
    /// name, while an existing list gets ",name" appended only if the name is absent. The arguments
    /// here come in (scene, level) order, while the getters take (level, scene).
    /// </summary>
    public void addCanOpenName(string CanOpen, int sceneIndex, int levelIndex)
    {
        deleDontCanOpenName(CanOpen, sceneIndex, levelIndex);
        string allCanOpenName = GetAllCanOpenName(levelIndex, sceneIndex);
        if (allCanOpenName != "-1")
        {
            if (!isContainsValue(allCanOpenName, CanOpen))
            {
                allCanOpenName = allCanOpenName + "," + CanOpen;
            }
        }
        else
        {
            allCanOpenName = CanOpen;
        }
        SetAllCanOpenName(levelIndex, sceneIndex, allCanOpenName);
    }

    /// <summary>
    /// Rejoins every entry except those equal to key, separated by commas. Removing "b" from
    /// [a,b,c] gives "a,c", and removing the only entry gives an empty string.
    /// </summary>
    private string deleKeyAndRegroup(string[] arr, string key)
    {
        string st = "";
        for (int i = 0; i < arr.Length; i++)
        {
            if (!(arr[i] == key))
            {
                if (st != "")
                {
                    st = st + "," + arr[i];
                }
                else
                {
                    st = arr[i];
                }
            }
        }
        return st;
    }

    /// <summary>
    /// Rewrites the list only when the name is present; a missing list is left as it is.
    /// </summary>
    public void deleCanOpenName(string guiziName, int sceneIndex, int levelIndex)
    {
        string allCanOpenName = GetAllCanOpenName(levelIndex, sceneIndex);
        if (allCanOpenName != "-1" && isContainsValue(allCanOpenName, guiziName))
        {
            string[] names = allCanOpenName.Split(new char[]
            {
                ','
            });
            allCanOpenName = deleKeyAndRegroup(names, guiziName);
            SetAllCanOpenName(levelIndex, sceneIndex, allCanOpenName);
        }
    }

    public string GetAllDontCanOpenName(int level, int scene)
    {
        return this.GetDataByKey("AllDontCanOpenName", level, scene, 0);
    }

    public void SetAllDontCanOpenName(int level, int scene, string str)
    {
        SQLiteTT.Instance.AddData("L" + level + scene + "AllDontCanOpenName0", level, scene, "L" + level + scene + "AllDontCanOpenName0|" + str);
    }

    public void deleDontCanOpenName(string guiziName, int sceneIndex, int levelIndex)
    {
        string allDontCanOpenName = GetAllDontCanOpenName(levelIndex, sceneIndex);
        if (allDontCanOpenName != "-1" && isContainsValue(allDontCanOpenName, guiziName))
        {
            string[] names = allDontCanOpenName.Split(new char[]
            {
                ','
            });
            allDontCanOpenName = deleKeyAndRegroup(names, guiziName);
            SetAllDontCanOpenName(levelIndex, sceneIndex, allDontCanOpenName);
        }
    }

    /// <summary>
    /// Mirrors addCanOpenName, but for the can't-open list.
    /// </summary>
    public void addDontCanOpenName(string DontCanOpen, int sceneIndex, int levelIndex)
    {
        deleCanOpenName(DontCanOpen, sceneIndex, levelIndex);
        string allDontCanOpenName = GetAllDontCanOpenName(levelIndex, sceneIndex);
        if (allDontCanOpenName != "-1")
        {
            if (!isContainsValue(allDontCanOpenName, DontCanOpen))
            {
                allDontCanOpenName = allDontCanOpenName + "," + DontCanOpen;
            }
        }
        else
        {
            allDontCanOpenName = DontCanOpen;
        }
        SetAllDontCanOpenName(levelIndex, sceneIndex, allDontCanOpenName);
    }

    public string GetAllShowOBJName(int level, int scene)
    {
        return this.GetDataByKey("AllShowOBJName", level, scene, 0);
    }

    public void SetAllShowOBJName(int level, int scene, string str)
    {
        SQLiteTT.Instance.AddData("L" + level + scene + "AllShowOBJName0", level, scene, "L" + level + scene + "AllShowOBJName0|" + str);
    }

    public ArrayList GetInventory()
    {
        return SQLiteTT.Instance.GetAllInventory();
    }

    public void AddItem(string itemName, int level = 1, int times = 1)
    {
        SQLiteTT.Instance.Add_inventoryItem(itemName, GameManager.cur_level, times);
    }

    public bool UseItem(string itemName)
    {
        return SQLiteTT.Instance.UseItem(itemName);
    }

    public int GetItemCount(string itemName)
    {
        return SQLiteTT.Instance.GetItemCount(itemName);
    }

    public void ChangeOPState(string opName, int level, int scene, bool open)
    {
        if (open)
        {
            this.SaveDataByKey("OP" + opName, level, scene, 0, 1);
            return;
        }
        this.SaveDataByKey("OP" + opName, level, scene, 0, 0);
    }

    /// <summary>
    /// Returns true for a saved "1", Def when nothing is saved, and false for "0" or any other
    /// text.
    /// </summary>
    public bool GetOPState(string opName, int level, int scene, bool Def)
    {
        string dataByKey = this.GetDataByKey("OP" + opName, level, scene, 0);
        if (dataByKey == "1")
        {
            return true;
        }
        if (dataByKey == "-1")
        {
            if (Def)
            {
                return true;
            }
            return false;
        }
        else if (dataByKey == "0")
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Reads a free-form string setting, returning the caller's fallback when no entry exists.
    /// </summary>
    public string GetOtherInfo(string opName, string defValue, int level, int scene)
    {
        string dataByKey = this.GetDataByKey("OtherInfo_" + opName, level, scene, 0);
        if (dataByKey == "-1")
        {
            return defValue;
        }
        return dataByKey;
    }

    public void SetOtherInfo(string opName, string Value, int level, int scene)
    {
        this.SaveDataByKey("OtherInfo_" + opName, level, scene, 0, Value);
    }

    /// <summary>
    /// Clears the data for one level through SQLiteTT; DeleAll below clears everything.
    /// </summary>
    public void DeleAllData(int level)
    {
        SQLiteTT.Instance.DeleteAllTableInfo(level);
    }

    public void DeleAll()
    {
        SQLiteTT.Instance.DeleteAll();
    }
}
