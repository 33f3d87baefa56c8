using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Networking;
#if UNITY_IOS
using UnityEngine.iOS;
#elif UNITY_ANDROID
#endif
public class JSPanel : MonoBehaviour
{
    int pageCount = 5;
    int nowPage=1;
    private Transform Last_btn, Next_btn;
    private Transform close_btn1;
    private Transform root;
    private Text TitleText;
    private Text contentText;
    private string appl;
    void Awake()
    {
        Last_btn = transform.Find("root/last");
        Next_btn = transform.Find("root/next");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");

        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        contentText = transform.Find("root/neirong").GetComponent<Text>();
        EventInterface.AddOnEvent(Last_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(Next_btn.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");

        TitleText.text = otherInfo.getInfo(11);
        contentText.text = otherInfo.getInfo(nowPage + 5);

        Last_btn.gameObject.SetActive(false);
    }
    public void onClick(GameObject go)
    {
        Transform button = go.transform; ;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (button == Last_btn)
        {
            nowPage--;
        }
        else if (button == Next_btn)
        {
            nowPage++;
        }
        else if (button == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            });
        }
        if (nowPage == 1)
        {
            Last_btn.gameObject.SetActive(false);
            Next_btn.gameObject.SetActive(true);
        }
        else if (nowPage == pageCount)
        {
            Next_btn.gameObject.SetActive(false);
            Last_btn.gameObject.SetActive(true);
        }
        else
        {
            Next_btn.gameObject.SetActive(true);
            Last_btn.gameObject.SetActive(true);
        }
        contentText.text = otherInfo.getInfo(nowPage+5);

    }
    void Update()
    {

    }
}
