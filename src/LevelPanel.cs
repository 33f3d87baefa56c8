/*
 * Level-select panel that scales its root in on start and routes button presses through Click. The
 * return button scales the root out, destroys the panel and shows the home panel. Any other
 * registered button loads the level whose number is its GameObject name.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using DG.Tweening;
using LitJson;
public class LevelPanel : MonoBehaviour
{
    public static LevelPanel instance;
    Transform return_btn;
    public Transform[] level_btn;
    Transform root;
    private String price = "";
    public int reDataLevel;
    public int seleUnlockNumb;
    void Start()
    {
        LevelPanel.instance = this;
        GameManager.GetInstance();
        root = transform.Find("root");

        return_btn = root.Find("return");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");
        for (int i = 0; i < level_btn.Length; i++)
        {
            EventInterface.AddOnEvent(level_btn[i].gameObject, this.gameObject, "Click", "ButtononClick");
        }
        otherInfo.getInfo(5);
        init();
     
        
    }
    void init()
    {
        

    }

    void showReturn()
    {
        return_btn.gameObject.SetActive(true);
    }

    public void Unlock()
    {
        init();
      
    }
    /// <summary>
    /// Runs from the OnKill of the 0.3s shrink in Click, so it starts a second shrink and destroys
    /// the panel when that tween ends. homePanel is shown right away, not after the tween.
    /// </summary>
    void destory()
    {
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(this.gameObject);
        });
        homePanel.instance.show();
    }

    void showBay()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
        GameManager.GetInstance().showTip(8);
    }
    /// <summary>
    /// Spends 20 gold when the balance allows it. With 35 gold, temp is 15, which is written to the
    /// "goldCount" pref and passed to addGold before returning true. Under 20 nothing changes and
    /// it returns false.
    /// </summary>
    bool buyClearData()
    {
        if (GameManager.GetInstance().getGoldCount() >= 20)
        {
            int temp = GameManager.GetInstance().getGoldCount() - 20;
            PlayerPrefs.SetInt("goldCount", temp);
            GameManager.GetInstance().addGold(temp);
            return true;
        }
        else
        {
            return false;
        }


    }
    public void Click(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.transform == return_btn)
        {

           
            // Hidden first so the button cannot be pressed again while the panel animates out.
            return_btn.gameObject.SetActive(false);
            root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(()=> {

                destory();                     
              
            });
           
          
        }
        else
        {
            // Level buttons must be named with a plain integer such as "3", because any other name
            // makes int.Parse throw.
            GameManager.GetInstance().loadLevel(int.Parse(go.name));
        }
    }
    public void openmessageBox()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/messageBoxPanel", transform);
    }
}
