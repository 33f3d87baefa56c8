/*
 * Links the child buttons named 1 and 2 to one Click handler, which loads a debug prefab under
 * Canvas_ui/Root: DBug_load for button 1, DBug_getitem for button 2.
 */
using UnityEngine;

public class dbugPanel : MonoBehaviour
{
    private Transform btn1;
    private Transform btn2;

    void Start()
    {
        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        NewEventInterface.AddOnEvent(btn1, Click);
        NewEventInterface.AddOnEvent(btn2, Click);
    }

    private void Click(Transform tr)
    {
        // The clicked button is identified by comparing the passed Transform with the stored ones.
        if (tr == btn1)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/DBug_load", GameObject.Find("Canvas_ui/Root").transform);
        }

        else if (tr == btn2)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/DBug_getitem", GameObject.Find("Canvas_ui/Root").transform);
        }
    }
}
