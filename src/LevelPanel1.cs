/*
 * Level browser that shows one level at a time. nowLevel steps through 1..GameManager.Max_level
 * with wrap-around, and updateLevel swaps the level picture and picks between the unlock and
 * clear-data buttons from the level's state. Start looks up the child nodes, wires the buttons and
 * fills the tip and gold texts, then init picks the highest level whose state is 1. The play
 * button loads only levels in state 1, the unlock button hands off to showUnLockBox, and clear
 * data opens a reData panel for the current level.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using DG.Tweening;
using LitJson;
public class LevelPanel1 : MonoBehaviour
{
    public static LevelPanel1 instance;
    Transform return_btn;
    Transform level_btn;
    Transform root;
    Transform clearData_btn, addGold_btn;
    public Transform unlock_btn;
    public Transform next, previous,levelImg;
    private String price = "";
    Text tidhi;
    Text goldText;
    int nowLevel;
    void Start()
    {
        LevelPanel1.instance = this;
        
        GameManager.GetInstance();
        root = transform.Find("root");
        
      
        // The play button is the child named "1" under root.
        level_btn = root.Find("1");

        return_btn = root.Find("return");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        tidhi = root.Find("tishi").GetComponent<Text>();
        clearData_btn = root.Find("ClearData/1");
        addGold_btn = root.Find("gold/add");
     
        
       
       
        EventInterface.AddOnEvent(return_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(level_btn.gameObject, this.gameObject, "Click", "ButtononClick");
        EventInterface.AddOnEvent(unlock_btn.gameObject, this.gameObject, "Click", "ButtononClick");
        NewEventInterface.AddOnEvent(clearData_btn, Click1);
        NewEventInterface.AddOnEvent(addGold_btn, Click1);

        NewEventInterface.AddOnEvent(previous, previousClick);
        NewEventInterface.AddOnEvent(next,  nextClick);
        // The visibility set here is overwritten by updateLevel when init finds a level in state
        // 1.
        if (GameManager.GetPassLevel(1))
        {
            clearData_btn.gameObject.SetActive(true);
        }
       
        goldText = root.Find("gold/Text").GetComponent<Text>();
        tidhi.text = otherInfo.getInfo(1);
        otherInfo.getInfo(5);
        // goldText must be found before this call. init runs last because updateLevel needs
        // unlock_btn, clearData_btn and levelImg already set.
        updataGold();
        
        init();
     
        
    }
    void init()
    {
        // Level 1 is unlocked first so the downward scan normally finds at least one level. If
        // none has state 1, nowLevel keeps its old value and the view is not refreshed.
        GameManager.UnlockLevel(1);
        // Scans from the top, so with levels 1 to 4 in state 1 and Max_level 10, nowLevel becomes
        // 4.
        for (int i = GameManager.Max_level; i > 0; i--)
        {
            if (GameManager.GetLevelState(i) == 1)
            {
                nowLevel = i;
                updateLevel();
                return;
            }
        }

    }
    void previousClick(Transform go)
    {
        if (nowLevel != 1)
        {
            nowLevel = nowLevel - 1;
        }
        else
        {
            // Wraps around: with Max_level 10, going back from level 1 lands on level 10.
            nowLevel = GameManager.Max_level;
        }
        updateLevel();
    }
    void nextClick(Transform go)
    {
        if (nowLevel != GameManager.Max_level) {
            nowLevel = nowLevel + 1;
        }
        else
        {
            // Going forward from the last level wraps to level 1.
            nowLevel = 1;
        }
        updateLevel();
    }

    void showReturn()
    {
        return_btn.gameObject.SetActive(true);
    }

    public void Unlock()
    {
        init();
      
    }
    void updataGold()
    {
        goldText.text = GameManager.GetInstance().getGoldCount() + "";
    }
    void destory()
    {
        Destroy(this.gameObject);
        homePanel.instance.show();
    }
    void Click1(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == clearData_btn)
        {

            GameObject go = PanelManager.GetInstance().LoadOther("Prefabs/public/reData", transform);
            reData reDataL = go.GetComponent<reData>();
            reDataL.SetLevel(nowLevel);
        }
        else if (tr == addGold_btn)
        {

            PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
        }


        // Runs as soon as the shop or reData panel is loaded, so it shows the balance from before
        // anything is bought there.
        updataGold();
    }
    void showBay()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
        GameManager.GetInstance().showTip(8);
    }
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
        Transform tr = go.transform;
        if (go.transform == return_btn)
        {
            return_btn.gameObject.SetActive(false);
            destory();

        }
        else if(tr == level_btn)
        {
            // Levels not in state 1 ignore the play button.
            if (GameManager.GetLevelState(nowLevel) == 1) {
                GameManager.GetInstance().loadLevel(nowLevel);
            }
        }else if(tr == unlock_btn)
        {

            GameManager.GetInstance().showUnLockBox(nowLevel);
        }
    }
    public void openmessageBox()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/messageBoxPanel", transform);
    }
    void updateLevel()
    {
        // Hides every picture so that only the one chosen below stays visible.
        for (int i = 0; i < levelImg.childCount; i++)
        {
            levelImg.GetChild(i).gameObject.SetActive(false);
        }
        // Needs a child under levelImg named with the level number, such as "7". Without one, Find
        // returns null and the call throws.
        levelImg.Find(nowLevel+"").gameObject.SetActive(true);

        // State 1 shows clear data and hides unlock, and any other state does the opposite.
        if(GameManager.GetLevelState(nowLevel)==1)
        {
            unlock_btn.gameObject.SetActive(false);
            clearData_btn.gameObject.SetActive(true);
        }
        else
        {
            unlock_btn.gameObject.SetActive(true);
            clearData_btn.gameObject.SetActive(false);
        }
      
    }
}
