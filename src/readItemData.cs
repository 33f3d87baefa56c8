/*
 * Loads item names and descriptions from the JSON resource Data/itemPro into a static dictionary
 * keyed by item id. This happens on the first Start of any instance while the dictionary is empty.
 * Each entry is six strings: names in CN, EN and JP at 0–2, then descriptions in the same order at
 * 3–5. getInfo and getMiaoshuInfo choose the slot from the system language: any Chinese variant,
 * Japanese, or English for everything else. Both return "" for unknown ids, including before any
 * load.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class readItemData : MonoBehaviour
{
    public static Dictionary<string, string[]> langhuageDire = new Dictionary<string, string[]>();

    public static readItemData instance;

    void Start()
    {
        instance = this;
        // The dictionary is static, so a later instance, even in another scene, skips reloading.
        if (langhuageDire.Count == 0)
            newRead();
    }
    public static string getInfo(string itemID)//获取到道具的信息
    {
        if (!langhuageDire.ContainsKey(itemID))
            return "";
        int index = 0;
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                index = 0;
                break;
            case SystemLanguage.Japanese:
                index = 2;
                break;
            default:
                index = 1;
                break;
        }
        // For example, a Japanese device reads slot 2, the JP name.
        return langhuageDire[itemID][index];
    }
    public static string getMiaoshuInfo(string itemID)//获取到道具的简要描述
    {
        if (!langhuageDire.ContainsKey(itemID))
            return "";
        int index = 0;
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                index = 3;
                break;
            case SystemLanguage.Japanese:
                index = 5;
                break;
            default:
                index = 4;
                break;
        }
        // Uses the same language choice as getInfo, offset by 3 into the description slots.
        return langhuageDire[itemID][index];
    }
    private void newRead()
    {
        TextAsset itemData = (TextAsset)Resources.Load("Data/itemPro");
        JsonData dt = JsonMapper.ToObject(itemData.text);
        for (int i = 0; i < dt.Count; i++)
        {
            // Each row is read through fixed Chinese-labelled keys, and a row without one of them
            // throws.
            string itemID = dt[i]["道具Id"].ToString();
            string itemInfo_CN = dt[i]["道具名字_CN"].ToString();
            string itemInfo_EN = dt[i]["道具名字_EN"].ToString();
            string itemInfo_JP = dt[i]["道具名字_JP"].ToString();
            string itemIntroduce_CN = dt[i]["道具描述_CN"].ToString();
            string itemIntroduce_EN = dt[i]["道具描述_EN"].ToString();
            string itemIntroduce_JP = dt[i]["道具描述_JP"].ToString();
            // An empty id ends the whole load, so rows after it are never read.
            if (itemID == "")
            {
                return;
            }
            // For duplicate ids, the first row wins.
            if (!langhuageDire.ContainsKey(itemID))
            {
                string[] langhuage = { itemInfo_CN, itemInfo_EN, itemInfo_JP, itemIntroduce_CN, itemIntroduce_EN, itemIntroduce_JP };
                langhuageDire.Add(itemID, langhuage);
            }
        }

    }
}
