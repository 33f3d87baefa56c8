using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Choice panel (prefab "Prefabs/public/selePanel"). Children: "btn1" to "btn4", each with a child
/// "Text" that shows that option of seleInfos (A to D). Only the first seleNumb buttons are shown;
/// a click closes the panel and reports the 1-based choice.
/// </summary>
public class readSeleInfoPanel : MonoBehaviour
{
	public delegate void seleOverCallback(int choice);

	private seleOverCallback callB;

	public void showTalk(int id, seleOverCallback cb, int seleNumb)
	{
		callB = cb;
		ArrayList options = seleInfos.getTalkList(id);
		for (int i = 1; i <= 4; i++)
		{
			Transform btn = transform.Find("btn" + i);
			btn.gameObject.SetActive(i <= seleNumb);
			btn.Find("Text").GetComponent<Text>().text = options != null ? options[i - 1].ToString() : "";
			NewEventInterface.AddOnEvent(btn, click, i);
		}
	}

	void click(Transform tr, object[] args)
	{
		Destroy(gameObject);
		if (callB != null)
			callB((int)args[0]);
	}
}
