/*
 * Loads a JSON option table from Resources once into a static dictionary and looks up four answer
 * options by ID and device language. Each ID maps to a list of one-entry dictionaries, one per
 * row, each pairing a country key with that row's options. Start fills the table only while it is
 * empty, so getTalkList returns null until some instance has started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class seleInfos : MonoBehaviour {

    /** 内存中提示表 **/
    public static Dictionary<string, List<Dictionary<string, ArrayList>>> langhuageDire = new Dictionary<string, List<Dictionary<string, ArrayList>>>(); //key的值是提示表的 ID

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
     * 根据指定id返回一个ArrayList   里面可能不止一句话，、
     * 返回的形式是一个ArrayList 
     * */
    public static ArrayList getTalkList(int time)
    {
        string conturyStr = "";
        // Simplified, traditional and generic Chinese share one key, Japanese has its own, and
        // every other language uses the USA rows.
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

        // Keys are stored through int.Parse, so an ID written as 007 in the table is found by 7.
        if (!langhuageDire.ContainsKey(time + ""))
        {
            print("当前EXCEl里没有该对话id，请添加time--" + time);
            return null;
        }

        // Rows are searched in file order and the first with the matching country key wins.
        for (int i = 0; i < langhuageDire[time + ""].Count; i++)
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

    /// <summary>
    /// 读取的东西保存为一个dictionary
    /// </summary>
    private void newRead()
    {

        //解析
        JsonData reader = JsonMapper.ToObject((Resources.Load("Data/seleInfo") as TextAsset).text);

        //遍历每一行
        for (int K = 0; K < reader.Count; K++)
        {
            Dictionary<string, ArrayList> mini = new Dictionary<string, ArrayList>();
            ArrayList valueArr = new ArrayList();
            string coutry = reader[K]["国家"].ToString();
            string id = reader[K]["选择ID"].ToString();
            // An empty ID ends the load; rows read before it stay in the table.
            if (id == "")
            {
                return;
            }

            string key = int.Parse(id) + "";

            string optionA = reader[K]["选A"].ToString();
            string optionB = reader[K]["选B"].ToString();
            string optionC = reader[K]["选C"].ToString();
            string optionD = reader[K]["选D"].ToString();

            // All four options are stored, including empty ones, so each row's list has four
            // entries.
            valueArr.Add(optionA);
            valueArr.Add(optionB);
            valueArr.Add(optionC);
            valueArr.Add(optionD);

            List<Dictionary<string, ArrayList>> langList = new List<Dictionary<string, ArrayList>>();

            mini.Add(coutry, valueArr);

            langList.Add(mini);

            // A repeated ID makes Add throw, and the row is appended to the existing list instead,
            // so ID 3 with China and Japan rows yields one list of two.
            try
            {
                langhuageDire.Add(key, langList);
            }
            catch (System.ArgumentException)
            {
                langhuageDire[key].Add(mini);
            }

        }

    }
}
