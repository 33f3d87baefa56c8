using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Networking;
#if UNITY_IOS
using UnityEngine.iOS;
#elif UNITY_ANDROID
#endif
public class gotoChina : MonoBehaviour
{
    private Transform close_btn1, updata_btn;
    private Transform root;
    private Text Tatilmessage;
    private Text messageText;
    public Text tipText;

    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/no");
        updata_btn = transform.Find("root/ok");

        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();

        NewEventInterface.AddOnEvent(close_btn1,onClick);
        NewEventInterface.AddOnEvent(updata_btn,onClick);
    }
    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        
        if (tr == updata_btn)
        {
            Application.OpenURL(GameManager.updata_apkURL);
        }
        else if (tr == close_btn1)
        {
            Application.Quit();
        }
    }
    void Update()
    {

    }
}
