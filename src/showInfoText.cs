using UnityEngine;
using UnityEngine.UI;


public class showInfoText : MonoBehaviour
{
	public int infoID;
	// Use this for initialization
	void Start () {
		// Objects with these names always override the inspector ID with fixed text IDs.
		if (transform.name == "Text_证物") {
			infoID = 38;
		}
		else if(transform.name == "Text_线索") {
			infoID = 39;
		}
		transform.GetComponent<Text>().text = otherInfo.getInfo(infoID);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
