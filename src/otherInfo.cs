/*
 * Loads per-game, per-country text from the Resources JSON asset Data/OtherInfo into a static
 * table keyed first by talkID and then by country. getInfo picks the country key from the device
 * language and returns the matching text. The table is filled only by the first Awake and kept for
 * later instances.
 */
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
		string country = "";
		SystemLanguage systemLanguage = Application.systemLanguage;
		// All Chinese variants map to one country key, Japanese maps to another, and every other
		// language falls back to "USA".
		if (systemLanguage == SystemLanguage.Chinese || systemLanguage == SystemLanguage.ChineseSimplified || systemLanguage == SystemLanguage.ChineseTraditional)
		{
			country = "中国";
		}
		else if (systemLanguage == SystemLanguage.Japanese)
		{
			country = "日本";
		}
		else
		{
			country = "USA";
		}
		// A missing game or country entry prints a hint and returns an empty string.
		if (!langhuageDire.ContainsKey(gameID + ""))
		{
			print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);
			return "";
		}
		if (!langhuageDire[gameID + ""].ContainsKey(country))
		{
			print("当前EXCEl里没有该国家提示，请添加Contury--" + country);
			return "";
		}
		return langhuageDire[gameID + ""][country];
	}

	private void newRead()
	{
		JsonData jsonData = JsonMapper.ToObject((Resources.Load("Data/OtherInfo") as TextAsset).text);
		for (int i = 0; i < jsonData.Count; i++)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string country = jsonData[i]["国家"].ToString();
			string key = jsonData[i]["talkID"].ToString();
			string value = jsonData[i]["info"].ToString();
			dictionary.Add(country, value);
			// Reading stops at the first row whose country is empty. A later row with the same
			// talkID and country overwrites the earlier value.
			if (country == "")
			{
				break;
			}
			if (!langhuageDire.ContainsKey(key))
			{
				langhuageDire.Add(key, dictionary);
				continue;
			}
			if (!langhuageDire[key].ContainsKey(country))
			{
				langhuageDire[key].Add(country, value);
				continue;
			}
			langhuageDire[key][country] = value;
		}
	}
}
