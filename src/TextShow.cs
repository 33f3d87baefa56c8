using UnityEngine;
using UnityEngine.UI;

public class TextShow : MonoBehaviour
{
	public int textID;
	// Use this for initialization
	void Start () {
		 // The text is set once at Start; later changes to textID have no effect.
		 transform.GetComponent<Text>().text = otherInfo.getInfo(textID);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
