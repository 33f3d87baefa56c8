using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Help text of each page of each level, read once from Resources/Data/TipData, in the device
/// language as talkInfos does. The file is a list of rows:
/// [{"国家":"中国","level":1,"page":1,"info":"..."}, {"国家":"USA","level":1,"page":1,"info":"..."}]
/// with 国家 one of 中国, 日本, USA (any other language reads the USA rows); level and page may be
/// numbers or strings.
/// </summary>
public static class readTipData
{
	private static Dictionary<string, string> tips;

	public static string getInfo(int level, int page)
	{
		if (tips == null)
		{
			tips = new Dictionary<string, string>();
			JsonData data = JsonMapper.ToObject((Resources.Load("Data/TipData") as TextAsset).text);
			for (int i = 0; i < data.Count; i++)
				tips[data[i]["level"] + "_" + data[i]["page"] + "_" + data[i]["国家"]] = data[i]["info"].ToString();
		}
		string country;
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
				country = "中国";
				break;
			case SystemLanguage.Japanese:
				country = "日本";
				break;
			default:
				country = "USA";
				break;
		}
		string info;
		if (!tips.TryGetValue(level + "_" + page + "_" + country, out info))
		{
			Debug.Log("当前EXCEl里没有该页提示，请添加level--" + level + " page--" + page + " Contury--" + country);
			return "";
		}
		return info;
	}
}
