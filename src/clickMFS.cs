/*
 * Each click on the click transform loads a prefab through PanelManager under Canvas_ui/Root.
 */
using UnityEngine;

public class clickMFS : MonoBehaviour
{
    public Transform click;
    void Start()
    {
        NewEventInterface.AddOnEvent(click, Click);
    }


    void Click(Transform tr)
    {
        GameObject go = PanelManager.GetInstance().LoadOther("Prefabs/Anim/魔法书", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
    }

}
