using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
#if UNITY_IOS
using UnityEngine.iOS;
#elif UNITY_ANDROID
#endif
public class messageShow : MonoBehaviour
{
    private Transform close_btn1;
    private Transform root;
    private Text Tatilmessage;
    private Text messageText;
    public Text tipText;
    Action CB;
    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/ok");

        Tatilmessage =transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();

        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");
    }
    public void showMessage(string tatil,string message, Action cb)
    {
        CB = cb;
        Tatilmessage.text = tatil;
        messageText.text = message;

    }
    public void onClick(GameObject go)
    {
        Transform button = go.transform; ;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
        if (CB != null)
        {
            CB();
            CB = null;
        }
    }
    void Update()
    {

    }
}
