using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
#if UNITY_IOS
using UnityEngine.iOS;
#elif UNITY_ANDROID
#endif
public class LookVedioPanel : MonoBehaviour
{
    int pageCount = 5;
    int nowPage = 1;
    private Transform vedio_btn, pj_btn;
    private Transform close_btn1;
    private Transform root;
    private Text TitleText;
    private Text contentText;
    private Text contentText1;
    private Text contentText2;

    private string appl;
    void Awake()
    {
        vedio_btn = transform.Find("root/LookVedio");
        pj_btn = transform.Find("root/pjBtn");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");

        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        contentText = transform.Find("root/neirong1").GetComponent<Text>();
        contentText1 = transform.Find("root/neirong2").GetComponent<Text>();
        contentText2 = transform.Find("root/neirong3").GetComponent<Text>();
        EventInterface.AddOnEvent(vedio_btn.gameObject, this.gameObject, "onClick", "ButtononClick");
        EventInterface.AddOnEvent(pj_btn.gameObject, this.gameObject, "onClick", "ButtononClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");

        TitleText.text = otherInfo.getInfo(1);
        contentText.text = otherInfo.getInfo(2);
        contentText1.text = otherInfo.getInfo(3);
        contentText2.text = otherInfo.getInfo(4);

        vedio_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(5);
        pj_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(6);
        if (PlayerPrefs.GetInt("lookVedio", 0) == 1)
            vedio_btn.GetComponent<Button>().interactable = false;
        if (PlayerPrefs.GetInt("hasPJ", 0) == 1)
            pj_btn.GetComponent<Button>().interactable = false;
    }
    public void onClick(GameObject go)
    {
        Transform button = go.transform; ;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (button == vedio_btn)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions();

                Advertisement.Show("rewardedVideo", options);
                PlayerPrefs.SetInt("lookVedio", 1);
            }

        }else if (button == pj_btn)
        {
            

            GameManager.GetInstance().goToPJ();
            PlayerPrefs.SetInt("hasPJ", 1);
        }
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }
        void Update()
    {

    }
}
