using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
#if UNITY_IOS
using UnityEngine.iOS;
#elif UNITY_ANDROID
#endif
public class moreGamePanel : MonoBehaviour
{
    private Transform close_btn1;
    private Transform root;
    private Transform itemClone, Content;
    private Text TitleText;
    private string appl;


    void Awake()
    {
        itemClone = transform.Find("root/item");
        root = transform.Find("root");
        Content = root.Find("Scroll View/Viewport/Content");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");

        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        NewEventInterface.AddOnEvent(close_btn1,onClick);

        TitleText.text = otherInfo.getInfo(12);

        initGameList();
    }
    void initGameList()
    {
        int[] loadKey;
        loadKey = new int[MoreGameManager.GetInstance().iconInfo.Count+2];
        foreach (int key in MoreGameManager.GetInstance().iconInfo.Keys)
        {
            loadKey[key] = key;
        }

        for (int i = 0; i < loadKey.Length; i++)
        {
            if (loadKey[i] != 0)
            {
                Transform trans = Instantiate(itemClone);
                trans.Find("Image/goto/Text").GetComponent<Text>().text = otherInfo.getInfo(13);
                trans.Find("Image").GetComponent<Image>().sprite = MoreGameManager.GetInstance().iconInfo[i];
                NewEventInterface.AddOnEvent(trans.Find("Image"), Click,"ButtononClick");
                NewEventInterface.AddOnEvent(trans.Find("Image/goto"), Click1, "ButtononClick");
                trans.Find("Image").name = i + "";
                trans.gameObject.SetActive(true);
                trans.SetParent(Content, false);
            }
        }
        Content.gameObject.GetComponent<RectTransform>().sizeDelta
            =new Vector2(620* MoreGameManager.GetInstance().urlList.Count, Content.gameObject.GetComponent<RectTransform>().sizeDelta.y);
    }
    public void onClick(Transform  tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

       if (tr == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            });
        }
    }
    void Click(Transform tr)
    {
        Application.OpenURL(MoreGameManager.GetInstance().urlList[tr.name].Trim());
    }
    void Click1(Transform tr)
    {
        Application.OpenURL(MoreGameManager.GetInstance().urlList[tr.parent.name].Trim());
    }
    void Update()
    {

    }
}
