/*
 * Loads localized tip text from a JSON resource into a static table keyed by talkID, then by
 * country, and returns the entry for a game ID in the device language. Start fills the table only
 * while it is empty, so lookups made before any instance has started return an empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class GameTIshi : MonoBehaviour {
	public static GameTIshi instance;
	public static Dictionary<string, Dictionary<string,string>> langhuageDire = new Dictionary<string, Dictionary<string, string>> ();
	
	void Start () {
		instance = this;

		if (langhuageDire.Count == 0) {
			newRead();

		}
		
	}
	
	public static string getInfo(int gameID){
		string country = "";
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
		        country = "美国";
		        break;
		}
		
		// Game IDs are looked up as their decimal text, so 24 matches the talkID string "24". An
		// unknown ID or country logs a message and returns an empty string.
		if (!langhuageDire.ContainsKey (gameID+"")) {
			print ("当前EXCEl里没有该游戏提示，请添加GameID--"+gameID);
			return "";
		}
		if (!langhuageDire [gameID+""].ContainsKey (country)) {
			print ("当前EXCEl里没有该国家提示，请添加Contury--"+country);
			return "";
		}
		return langhuageDire [gameID+""] [country];
	}

	void newRead () {
		TextAsset jsonAsset = Resources.Load("Data/GameTip") as TextAsset;
		JsonData data = JsonMapper.ToObject(jsonAsset.text);
		for (int i = 0; i < data.Count; i++) {
			Dictionary<string,string> dict = new Dictionary<string, string>();
			string key = data[i]["国家"].ToString();
			string talkID = data[i]["talkID"].ToString();
			string text = data[i]["info"].ToString();
			dict.Add (key, text);
			// An empty country ends the load, so no later row is read. A repeated talkID and
			// country pair keeps the last row's text.
			if(key == ""){
				return;
			}
			if(!langhuageDire.ContainsKey(talkID)){
				langhuageDire.Add(talkID,dict);
			}
			else{
				if(!langhuageDire[talkID].ContainsKey(key)){
					langhuageDire[talkID].Add(key,text);
				}
				else{
					langhuageDire[talkID][key] = text;
				}
			}
			
			
		}
		
	}
	
	
}
