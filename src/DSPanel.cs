using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Networking;
#if UNITY_IOS
using UnityEngine.iOS;
#elif UNITY_ANDROID
#endif
public class DSPanel : MonoBehaviour
{
    private Transform close_btn1;
    private Transform root;
    private Transform ds1, ds2, ds3;
    private string appl;
    private bool isClick;
    public static DSPanel instance;
    private Text biaoti, jieshao1, jieshao2;
    private Text price1, price2, price3;
    void Awake()
    {
        instance = this;

        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);

        close_btn1 = transform.Find("root/close");

        biaoti = root.Find("biaoti").GetComponent<Text>();
        jieshao1 = root.Find("1/js").GetComponent<Text>();
        jieshao2 = root.Find("2/js").GetComponent<Text>();
        ds1 = root.Find("allBtn/ds1_btn");
        ds2 = root.Find("allBtn/ds2_btn");
        ds3 = root.Find("allBtn/ds3_btn");

        price1 = root.Find("allBtn/ds1_btn/Text").GetComponent<Text>();
        price2 = root.Find("allBtn/ds2_btn/Text").GetComponent<Text>();
        price3 = root.Find("allBtn/ds3_btn/Text").GetComponent<Text>();

        biaoti.text =otherInfo.getInfo(24);
        jieshao1.text = otherInfo.getInfo(23);
        jieshao2.text = otherInfo.getInfo(25);
        if (PlayerPrefs.GetInt("isDas", 0) == 1)
        {
            root.Find("1").gameObject.SetActive(false);
            root.Find("2").gameObject.SetActive(true);
        }

        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(ds1.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(ds2.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(ds3.gameObject, this.gameObject, "onClick", "onClick");
    }
    public void reShow()
    {
        if (PlayerPrefs.GetInt("isDas", 0) == 1)
        {
            root.Find("1").gameObject.SetActive(false);
            root.Find("2").gameObject.SetActive(true);
        }
    }
    public void onClick(GameObject go)
    {
        if (go.transform == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            });
        }
    }
    void Update()
    {

    }


}
