/*
 * Shows the piece under "root" named like the selected scene object when that name contains
 * ContainsName. Once every child of root is active, it uses items ContainsName1..useItemCount,
 * hides root and awards GetItemName from the "key" child. It then calls onOpen and closes the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class event_sui : baseGuizi
{
    Transform btn_return;
    Transform openRoot;
    bool isOver;
    public string ContainsName;
    public string GetItemName;
    public int useItemCount;

    void Start()
    {
        btn_return = transform.Find("return11");
        NewEventInterface.AddOnEvent(btn_return, Click11);
        show();
    }
    public void show()
    {
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go != null)
        {
            if (go.name.Contains(ContainsName))
            {    
                // The child under root must be named exactly like the selected object.
                transform.Find("root/" + go.name).gameObject.SetActive(true);
            }
        }
        
        // check also runs when nothing new was shown.
        check();
    }
    void check()
    {
        Transform root = transform.Find("root");
        for (int i = 0; i < root.childCount; i++)
        {
            if (!root.GetChild(i).gameObject.activeSelf)
            {
                return;
            }
        }
        // Item names are numbered from 1, e.g. ContainsName "p" with useItemCount 2 uses "p1" and
        // "p2".
        for (int i = 1; i <= useItemCount; i++)
        {
            gameSceneManager.instance.useItem(ContainsName + i, true);
        }
        transform.Find("root/").gameObject.SetActive(false);       
        gameSceneManager.instance.getItem(transform.Find("key"),GetItemName,1);
        isOver = true;
        onOpen();
        gameSceneManager.instance.lastPanel(false, false);
    }

    public void Click11(Transform tr)
    {
        if (tr == btn_return)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            gameSceneManager.instance.lastPanel(false, false);
        }
    }
}
