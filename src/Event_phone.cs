/*
 * Shows a localized message with a return button. Start finds the "return" and "info" children,
 * wires the button to Click, and picks the message text from the system language. Clicking return
 * plays the common button sound and asks PanelManager to go back to the previous panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class Event_phone : MonoBehaviour
{
    private Transform return_btn;
    private Text te;


    void Start()
    {
        return_btn = transform.Find("return");
        te = transform.Find("info").GetComponent<Text>();
        EventInterface.AddOnEvent(return_btn.gameObject, gameObject, "Click", "onClick");

        // ChineseSimplified and ChineseTraditional share the Chinese text, and every language
        // other than these and Japanese gets the English default.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                te.text= "我需要电脑里的一个文件，通过电子邮件发给我，作为回报，我会告诉你开门密码";
                break;
            case SystemLanguage.Japanese:
                te.text = "私はパソコンの中の1つのファイル、電子メール送ってくれて、見返りとして、私はあなたに教えてドアのパスワード";
                break;
            default:
                te.text = "I need a file on the computer and send it to me via email. In return, I'll tell you the password"; 
                  break;
        }
    }
    public void Click(GameObject go)
    {
        // The clicked object's name is logged on every click, before the code checks which button
        // it was.
        print(go.name);
        if (go.transform == return_btn)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            PanelManager.GetInstance().lastPanel(true, false);
        }
    }
}
