using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class otherInfo : MonoBehaviour
{
	public static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();

	public static otherInfo instance;

	private void Awake()
	{
		instance = this;
		if (langhuageDire.Count == 0)
		{
			newRead();
		}
	}

	public static string getInfo(int gameID)
	{
		string text = "";
		SystemLanguage systemLanguage = Application.systemLanguage;
		if (systemLanguage == SystemLanguage.Chinese || systemLanguage == SystemLanguage.ChineseSimplified || systemLanguage == SystemLanguage.ChineseTraditional)
		{
			text = "中国";
		}
		else if (systemLanguage == SystemLanguage.Japanese)
		{
			text = "日本";
		}
		else
		{
			text = "USA";
		}
		if (!langhuageDire.ContainsKey(string.Concat(gameID)))
		{
			print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);
			return "";
		}
		if (!langhuageDire[string.Concat(gameID)].ContainsKey(text))
		{
			print("当前EXCEl里没有该国家提示，请添加Contury--" + text);
			return "";
		}
		return langhuageDire[string.Concat(gameID)][text];
	}

	private void newRead()
	{
		JsonData jsonData = JsonMapper.ToObject((Resources.Load("Data/OtherInfo") as TextAsset).text);
		for (int i = 0; i < jsonData.Count; i++)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string text = jsonData[i]["国家"].ToString();
			string key = jsonData[i]["talkID"].ToString();
			string value = jsonData[i]["info"].ToString();
			dictionary.Add(text, value);
			if (text == "")
			{
				break;
			}
			if (!langhuageDire.ContainsKey(key))
			{
				langhuageDire.Add(key, dictionary);
				continue;
			}
			if (!langhuageDire[key].ContainsKey(text))
			{
				langhuageDire[key].Add(text, value);
				continue;
			}
			langhuageDire[key][text] = value;
		}
	}
}
