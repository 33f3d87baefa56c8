/*
 * Loads a JSON talk table from Resources once into a static dictionary and returns the lines of a
 * talk ID for the device language. Unlike seleInfos, each row carries a variable number of text
 * columns, and only the non-empty ones are kept. Rows sharing an ID are grouped in one list of
 * one-entry country dictionaries, searched in file order by getTalkList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class talkInfos : MonoBehaviour {

    /** 内存中提示表 **/
    public static Dictionary<string, List<Dictionary<string, ArrayList>>> langhuageDire = new Dictionary<string, List<Dictionary<string, ArrayList>>>();

    void Start()
    {
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
    }

    /*
     * 根据传入的tipsid ，按照游戏的语言从表里面返回提示。
     * 可能返回null (表里没有查询到指定的id和与之对应的tips)
     * 根据指定id返回一个ArrayList
     * */
    public static ArrayList getTalkList(int time)
    {
        string conturyStr = "";
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                conturyStr = "中国";
                break;
            case SystemLanguage.Japanese:
                conturyStr = "日本";
                break;
            default:
                conturyStr = "USA";
                break;
        }

        // IDs are stored as the table's text without int.Parse, so a table ID of 07 is never
        // matched by time 7.
        if (!langhuageDire.ContainsKey(time + ""))
        {
            print("当前EXCEl里没有该对话id，请添加time--" + time);
            return null;
        }

        for (int i = 0; i < langhuageDire[time+""].Count; i++)
        {

            foreach (KeyValuePair<string, ArrayList> item in langhuageDire[time + ""][i])
            {
                if (item.Key == conturyStr)
                {
                    return item.Value;
                }

            }
        }

        print("当前EXCEl里没有该国家提示，请添加Contury--" + conturyStr);
        return null;

    }


    private void newRead()
    {
        JsonData jsonReader = JsonMapper.ToObject((Resources.Load("Data/talkInfo") as TextAsset).text);
        
        for (int i = 0; i < jsonReader.Count; i++)
        {
            Dictionary<string, ArrayList> mini = new Dictionary<string, ArrayList>();
            ArrayList valueArr = new ArrayList();
            string coutry = jsonReader[i]["国家"].ToString();
            string id = jsonReader[i]["talkID"].ToString();
            string info = jsonReader[i]["info"].ToString();
            // The indexer throws on a missing key, so a one-line row without info1 is checked first.
            if (jsonReader[i].ContainsKey("info1") && jsonReader[i]["info1"]!=null)
            {
                string info1 = jsonReader[i]["info1"].ToString();
            }
            // Every column after the first two is treated as an info column: a row with 国家,
            // talkID, info, info1 and info2 has Count 5, giving three slots read as info, info1
            // and info2.
            string[] namearr = new string[jsonReader[i].Count - 2];
            for (int j = 2; j < jsonReader[i].Count; j++)
            {
                //列数
                namearr[j - 2] = "";
                // A column missing from this row makes the indexer throw, and the slot then stays
                // empty.
                try
                {
                    string str = (j - 2) == 0 ? "" : (j - 2)+"";
                    namearr[j - 2] = jsonReader[i]["info"+str].ToString();

                }
                catch 
                {
                }
             
            }


            // Empty slots are dropped and the others keep their column order, so a blank info1
            // leaves info and info2 adjacent.
            for (int x = 0; x < namearr.Length; x++)
            {
                if (namearr[x] != "")
                {
                    valueArr.Add(namearr[x]);

                }
            }


            List<Dictionary<string, ArrayList>> langList = new List<Dictionary<string, ArrayList>>();

            mini.Add(coutry, valueArr);

            langList.Add(mini);

            // A repeated ID makes Add throw, and the row's country entry is appended to the
            // existing list instead.
            try
            {
                langhuageDire.Add(id, langList);
            }
            catch (System.ArgumentException)
            {
                langhuageDire[id].Add(mini);
            }
        }
    }
}
