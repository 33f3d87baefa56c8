/*
 * At Start, registers the close button and runs init. init copies EndEventKey to Look_EndEventKey,
 * which checkHasNewInfo compares against, and shows the child under itemRoot named by each
 * comma-separated key. Clicking close destroys the panel.
 */
using UnityEngine;

public class endPanel : MonoBehaviour
{
    public Transform close;
    public Transform itemRoot;
    void Start()
    {
        NewEventInterface.AddOnEvent(close, Click);
        init();
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if(tr ==close)
        {
            DestroyObject(gameObject);
        }
    }

    void init()
    {
        string values = PlayerPrefs.GetString("EndEventKey", "");
        PlayerPrefs.SetString("Look_EndEventKey", values);
        string[] items = values.Split(',');
        for(int i=0;i< items.Length; i++)
        {
            // Empty entries, such as those from "" or "a,,b", are skipped; every other key must
            // name an existing child of itemRoot.
            if(items[i]!="")
                itemRoot.Find(items[i]).gameObject.SetActive(true);
        }
    }

}
