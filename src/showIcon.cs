/*
 * When enabled, parses three comma-separated integers from checkinfo (default 1,13,13) and passes
 * them to SQLManager.GetOverGuiZi. The first child is shown only when the result is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class showIcon : MonoBehaviour
{
	public string checkinfo ;
	// Use this for initialization
	void OnEnable () {
		if (checkinfo == "") {
			checkinfo = "1,13,13";
		}

		string[] infos = checkinfo.Split (',');
		int isOver = SQLManager.GetInstance ().GetOverGuiZi (int.Parse(infos[0]),int.Parse(infos[1]),int.Parse(infos[2]));
		if (isOver == 1) {
			transform.GetChild (0).gameObject.SetActive (true);
		} 
		else {
			transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
