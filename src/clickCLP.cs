/*
 * On each click, loads a prefab through PanelManager under Canvas_ui/Root and, if the prefab has
 * showCLPText, has it show the text for id.
 */
using UnityEngine;

public class clickCLP : MonoBehaviour
{
    public int id;
    public Transform click;
    // Start is called before the first frame update
    void Start()
    {
        NewEventInterface.AddOnEvent(click, Click);
    }

    void Click(Transform tr)
    {
        GameObject go = PanelManager.GetInstance().LoadOther("Prefabs/Anim/陈列品调文字", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        if(go.GetComponent<showCLPText>()!=null)
            go.GetComponent<showCLPText>().showOverText(id);
    }
}
