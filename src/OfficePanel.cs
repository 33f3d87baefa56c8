/*
 * Wires the main menu buttons and opens the matching panel or action for each one. Three buttons
 * route through EventInterface by the method name Click. The other four go through
 * NewEventInterface with the Click1 delegate. Each panel is loaded under Canvas_ui/Root, which is
 * looked up by name on every click.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfficePanel : MonoBehaviour
{

    public Transform start_btn;
    public Transform redata_btn;
    public Transform chengjiu_btn;
    public Transform moGameBtn;   
    public Transform infoBtn;  //游戏信息
    public Transform voiedBtn; //音频
    public Transform chenliepingBtn; //陈列瓶石块

    void Start()
    {
        EventInterface.AddOnEvent(start_btn.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(redata_btn.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(chengjiu_btn.gameObject, this.gameObject, "Click", "ButtononClick");
        NewEventInterface.AddOnEvent(moGameBtn, Click1, "ButtononClick");
        NewEventInterface.AddOnEvent(infoBtn,Click1,"ButtononClick");
        NewEventInterface.AddOnEvent(voiedBtn, Click1, "ButtononClick");
        NewEventInterface.AddOnEvent(chenliepingBtn, Click1, "ButtononClick");
    }


    /// <summary>
    /// Receives the GameObject passed by the EventInterface handlers and compares its transform
    /// with the three button fields; any other object is ignored.
    /// </summary>
    public void Click(GameObject go) 
    {
        Transform btn = go.transform;
        // Start first checks GetIsPassOver: a value of 1 only opens the isPassGame panel and
        // leaves the start button visible.
        if (btn == start_btn)
        {
            //发送消息开始游戏
            if (GameManager.GetInstance().GetIsPassOver() == 1)
            {
                PanelManager.GetInstance().LoadOther("Prefabs/public/isPassGame",GameObject.Find("Canvas_ui/Root").transform);
                return;
            }
            // Otherwise the button is hidden so it can't be pressed again, openMen runs, and the
            // current level loads after a 2 s timer.
            start_btn.gameObject.SetActive(false);
            MenClick.instance.openMen();
            timerManager.GetInstance().addTimer(2, (int timerID, System.Object userData) => {
                GameManager.GetInstance().loadLevel(GameManager.GetInstance().GetCurLevel()); // 意味着需要做刷新当前消息
            });
           
        }
        else if (btn == redata_btn)
        {
            //这里需要判断玩家目前所处的游戏进度  调出相应游戏进度的弹窗
            PanelManager.GetInstance().LoadOther("Prefabs/public/reData",GameObject.Find("Canvas_ui/Root").transform);
        }
        else if (btn == chengjiu_btn)
        {
            //这里应该是放置游戏中的成就  
            PanelManager.GetInstance().LoadOther("Prefabs/public/ChengJiuShowPanel", GameObject.Find("Canvas_ui/Root").transform);
        }


    }
    /// <summary>
    /// Handles the NewEventInterface buttons by comparing the clicked transform with each field;
    /// moGameBtn calls moGame, and the others load their panels.
    /// </summary>
    public void Click1(Transform tr) 
    {
        if (tr == moGameBtn)
        {

            GameManager.GetInstance().moGame();
        }
        else if (tr == infoBtn) 
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/aboutPanel", GameObject.Find("Canvas_ui/Root").transform);
        }
        else if (tr == voiedBtn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", GameObject.Find("Canvas_ui/Root").transform);
        }
        else if (tr == chenliepingBtn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/chenLiePingPanel", GameObject.Find("Canvas_ui/Root").transform);
        }

    }
}
