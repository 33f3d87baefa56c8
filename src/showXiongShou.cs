/*
 * Shows the first child only when the page chosen by pageIndex is complete. A page is complete
 * when every name in its EventName enum has a nonzero PlayerPrefs integer. A pageIndex of 0, or
 * any value outside 1 to 7, always hides the child.
 */
using UnityEngine;
using UnityEngine.UI;

public class showXiongShou : MonoBehaviour
{
	public int pageIndex;
	// Use this for initialization
	void OnEnable () {
		if (check ()) {
			transform.GetChild (0).gameObject.SetActive (true);
		} else {
			transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	bool check(){
		if (pageIndex == 0) {
			return false;
		} else if(pageIndex == 1) {

			return page1IsOK ();

		}else if(pageIndex == 2) {
			
			return page2IsOK ();
			
		}
		else if(pageIndex == 3) {
			
			return page3IsOK ();
			
		}
		else if(pageIndex == 4) {
			
			return page4IsOK ();
		
		}
		else if(pageIndex == 5) {
			
			return page5IsOK ();
			
		}
		else if(pageIndex == 6) {
			
			return page6IsOK ();
			
		}
		else if(pageIndex == 7) {
			
			return page7IsOK ();
		}
		return false;
	}

	/// <summary>
	/// Returns false at the first name whose PlayerPrefs value is unset or 0, and returns true for
	/// an enum with no members. The other six page checks repeat this rule, each over its own enum.
	/// </summary>
	public static bool page1IsOK(){
		foreach(EventName_1page eventName in System.Enum.GetValues(typeof(EventName_1page))){
			// The key is the enum member's name, so a member named X reads the PlayerPrefs key
			// "X", which defaults to 0 when unset.
			if(PlayerPrefs.GetInt(eventName.ToString(),0) == 0){
				return false;
			}
		}
		return true;
	}

	public static bool page2IsOK(){
		foreach(EventName_2page eventName in System.Enum.GetValues(typeof(EventName_2page))){
			if(PlayerPrefs.GetInt(eventName.ToString(),0) == 0){
				return false;
			}
		}
		return true;
	}

	
	public static bool page3IsOK(){
		foreach(EventName_3page eventName in System.Enum.GetValues(typeof(EventName_3page))){
			if(PlayerPrefs.GetInt(eventName.ToString(),0) == 0){
				return false;
			}
		}
		return true;
	}


	
	public static bool page4IsOK(){
		foreach(EventName_4page eventName in System.Enum.GetValues(typeof(EventName_4page))){
			if(PlayerPrefs.GetInt(eventName.ToString(),0) == 0){
				return false;
			}
		}
		return true;
	}


	
	public static bool page5IsOK(){
		foreach(EventName_5page eventName in System.Enum.GetValues(typeof(EventName_5page))){
			if(PlayerPrefs.GetInt(eventName.ToString(),0) == 0){
				return false;
			}
		}
		return true;
	}
	
	public static bool page6IsOK(){
		foreach(EventName_6page eventName in System.Enum.GetValues(typeof(EventName_6page))){
			if(PlayerPrefs.GetInt(eventName.ToString(),0) == 0){
				return false;
			}
		}
		return true;
	}

	public static bool page7IsOK(){
		foreach(EventName_7page eventName in System.Enum.GetValues(typeof(EventName_7page))){
			if(PlayerPrefs.GetInt(eventName.ToString(),0) == 0){
				return false;
			}
		}
		return true;
	}
}
