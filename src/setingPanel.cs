using UnityEngine;

/// <summary>
/// Settings menu that sets PanelManager.isUiShow while it exists and clears it in OnDestroy. Each
/// of its six buttons plays the button sound, starts the matching GameManager action, and then
/// destroys the panel.
/// </summary>
public class setingPanel : MonoBehaviour
{
    Transform root,freeTip, pjBtn, storeBtn, voiceBtn, returnBtn, goHomeBtn;
    private void Awake()
    {
        // This is set in Awake so the flag is already true before any Start runs.
        PanelManager.isUiShow = true;
        root = transform.Find("root");
        freeTip = root.Find("freeTip");
        pjBtn = root.Find("pjBtn");
        storeBtn = root.Find("storeBtn");
        voiceBtn = root.Find("voiceBtn");
        returnBtn = root.Find("returnBtn");
        goHomeBtn = root.Find("goHomeBtn");

        NewEventInterface.AddOnEvent(freeTip, Click);
        NewEventInterface.AddOnEvent(pjBtn, Click);
        NewEventInterface.AddOnEvent(storeBtn, Click);
        NewEventInterface.AddOnEvent(voiceBtn, Click);
        NewEventInterface.AddOnEvent(returnBtn, Click);
        NewEventInterface.AddOnEvent(goHomeBtn, Click);
    }
    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == freeTip)
        {
            GameManager.GetInstance().showSDPanel();
        }
        else if (tr == pjBtn)
        {
            GameManager.GetInstance().goPJPanel();
        }
        else if (tr == storeBtn)
        {
            GameManager.GetInstance().showStore();
        }
        else if (tr == voiceBtn)
        {
            GameManager.GetInstance().showVoicePanel();
        }
        else if (tr != returnBtn && tr == goHomeBtn)
        {
            GameManager.GetInstance().goHome("home");
        }
        // close runs after every button, including after the action it has just started.
        close();
    }
    void close()
    {
        Destroy(this.gameObject);
    }
    private void OnDestroy()
    {
        // Destroying the panel by any path resets the shared flag.
        PanelManager.isUiShow = false;
    }
}
