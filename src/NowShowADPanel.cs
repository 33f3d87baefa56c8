/*
 * A modal panel offers to remove ads, to take the look option, or to continue the game. Awake sets
 * PanelManager.isUiShow, registers the panel as the static instance, wires the three buttons to
 * Click and fills the texts from otherInfo. OnDestroy clears the flag again. A caller supplies the
 * look callback through showTip, and the look button runs it and closes the panel only if one was
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class NowShowADPanel : MonoBehaviour
{
    Transform root;
    Transform removeAD_btn,lookBtn,goOnGameBtn;

    public Action CB;
    public static NowShowADPanel instance;
    void Awake()
    {
        PanelManager.isUiShow = true;
        instance = this;
        root = transform.Find("root");


        removeAD_btn = root.Find("removeAD");
        lookBtn = root.Find("lookBtn");
        goOnGameBtn = root.Find("goOnGameBtn");
        NewEventInterface.AddOnEvent(removeAD_btn, Click);
        NewEventInterface.AddOnEvent(lookBtn, Click);
        NewEventInterface.AddOnEvent(goOnGameBtn, Click);

        root.Find("taitl").GetComponent<Text>().text = otherInfo.getInfo(119) ;
        root.Find("miaoshu").GetComponent<Text>().text = otherInfo.getInfo(120);
        root.Find("121").GetComponent<Text>().text = otherInfo.getInfo(121);
        root.Find("removeAD/Text").GetComponent<Text>().text = otherInfo.getInfo(122);
        // The continue button shows only when GameManager.showGoToGameBtn is true, and the flag is
        // flipped on each open. For example, an open with true shows it and leaves false, so the
        // next open hides it.
        if (GameManager.showGoToGameBtn)
        {
            goOnGameBtn.gameObject.SetActive(true);
        }
        else
        {
            goOnGameBtn.gameObject.SetActive(false);
        }
        GameManager.showGoToGameBtn = !GameManager.showGoToGameBtn;
    }

    public void showTip(Action _cb)
    {
        CB = _cb;
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == removeAD_btn)
        {
            // Opening the store leaves this panel open.
            GameManager.GetInstance().showStore();
        }else if (tr==lookBtn)
        {
            // Without a callback from showTip, the look button does nothing and the panel stays
            // open.
            if (CB != null)
            {
                CB();
                close();
            }
               
        }else if (tr == goOnGameBtn)
        {
            close();
        }
    }
    public void close()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Every way the panel is destroyed, including close, resets isUiShow, which keeps the flag
    /// paired with the set in Awake.
    /// </summary>
    private void OnDestroy()
    {
        PanelManager.isUiShow = false;
    }
}
