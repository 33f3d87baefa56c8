using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Networking;
#if UNITY_IOS
using UnityEngine.iOS;
#elif UNITY_ANDROID
#endif
public class messageBox : MonoBehaviour
{
    private Transform shop_btn;
    private Transform close_btn1;
    private Transform root;
    private Text message;
    public Text tipText;
    private int unlockLevel;
    void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        shop_btn = transform.Find("root/gotoShop");
        close_btn1 = transform.Find("root/close");
        message = transform.Find("root/message").GetComponent<Text>();
        EventInterface.AddOnEvent(shop_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");

        message.text =otherInfo.getInfo(349);
    }
    public void showBox(int level)
    {
        unlockLevel = level;
    }
    public void onClick(GameObject go)
    {
        Transform button = go.transform; ;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (button == shop_btn)
        {
            GameManager.GetInstance().showWaiting(30);
        }
        root.DOScale(0, 0.3f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }
    void Update()
    {

    }
}
