/*
 * Fills the child "miaoshu" Text with readItemData's description for the selected object's name,
 * if one is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventItemShow : MonoBehaviour {

    Text miaoshu;

	public void show()
    {
        miaoshu = transform.Find("miaoshu").GetComponent<Text>();
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go != null)
        {
            miaoshu.text = readItemData.getMiaoshuInfo(go.name);
        }
    }
}
