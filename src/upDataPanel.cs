/*
 * Update prompt. Awake scales root in, finds the no and ok buttons and two labels, and fills the
 * message with the current and newest version from WX_ZFB_PayManager. showMessage can replace both
 * labels afterwards. Either button shrinks and destroys the panel, and ok also opens the update
 * URL.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class upDataPanel : MonoBehaviour
{
    Transform close_btn1,updata_btn,root;
    Text Tatilmessage, messageText;
    public Text tipText;
    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/no");
        updata_btn = transform.Find("root/ok");
        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();

        NewEventInterface.AddOnEvent(close_btn1, onClick);
        NewEventInterface.AddOnEvent(updata_btn, onClick);

        // The message joins the two labelled version strings with an arrow. showMessage overwrites
        // it if called later.
        messageText.text = "当前版本：" + WX_ZFB_PayManager.GetInstance().Version
            + "-->" + "最新版本：" + WX_ZFB_PayManager.GetInstance().NewVersion;
    }
    public void showMessage(string tatil, string message)
    {
        Tatilmessage.text = tatil;
        messageText.text = message;
    }
    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Both buttons start the close tween. The URL below is opened at once, before the panel is
        // destroyed.
        root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InQuart).OnKill(() =>
        {
            Destroy(gameObject);
        });
        if (tr == updata_btn)
        {
            print(WX_ZFB_PayManager.GetInstance().updataURL);
            // Trim removes surrounding whitespace from the stored URL before it is opened.
            Application.OpenURL(WX_ZFB_PayManager.GetInstance().updataURL.Trim());
        }
    }
    void Update()
    {

    }
}
