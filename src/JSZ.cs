/*
 * Wires four button transforms to one shared click handler, which tells them apart by reference.
 * Depending on the button, it shows a more-games ad panel, collapses the menu to the first button,
 * or loads one of two prefab panels under Canvas_ui/Root.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class JSZ : MonoBehaviour
{
    public Transform btn1;
    public Transform btn2;
    public Transform btn3;
    public Transform btn4;


    void Start()
    {
        // Each registration passes the same Click, which receives the clicked transform to branch
        // on.
        NewEventInterface.AddOnEvent(btn1, Click);
        NewEventInterface.AddOnEvent(btn2, Click);
        NewEventInterface.AddOnEvent(btn3, Click);
        NewEventInterface.AddOnEvent(btn4, Click);
    }
    void Click(Transform tr)
    {
        if (tr == btn1)
        {
            MoreGameManager.GetInstance().showGameAD("Prefabs/public/gameMoreGame", "Canvas_ui/Root");
        }
        else if (tr == btn2)
        {
            // Only btn1 stays visible; btn2 hides itself along with btn3 and btn4.
            btn1.gameObject.SetActive(true);
            btn2.gameObject.SetActive(false);
            btn3.gameObject.SetActive(false);
            btn4.gameObject.SetActive(false);
        }
        else if (tr == btn3)
        {
            // GameObject.Find runs on each click, so Canvas_ui/Root must exist in the active scene
            // at that moment, or .transform throws.
            PanelManager.GetInstance().LoadOther("Prefabs/DBug_load", GameObject.Find("Canvas_ui/Root").transform);
        }
        else if (tr == btn4)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/DBug_getitem", GameObject.Find("Canvas_ui/Root").transform);
        }
    }
}
