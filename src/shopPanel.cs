/*
 * Shop popup. Awake finds three product buttons, their price labels and three detail labels under
 * root, and scales root in. It fills the detail labels from otherInfo entries 2 to 4 and routes
 * all four buttons to onClick. onClick acts only for the close button, shrinking root and
 * destroying the panel when that tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class shopPanel : MonoBehaviour
{
    Transform btn1, btn2, btn3, close_btn1, root;
    Text priceText1, priceText2, priceText3,detil1, detil2, detil3;
    string appl;
    bool isClick;
    void Awake()
    {
        btn1 = transform.Find("root/gold_btn");
        btn2 = transform.Find("root/meigui1");
        btn3 = transform.Find("root/meigui999");
        root = transform.Find("root");
        // The open tween starts before the labels are filled, all in the same Awake.
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        priceText1 = btn1.Find("Text").GetComponent<Text>();
        priceText2 = btn2.Find("Text").GetComponent<Text>();
        priceText3 = btn3.Find("Text").GetComponent<Text>();
        detil1 = transform.Find("root/detil1").GetComponent<Text>();
        detil2 = transform.Find("root/detil2").GetComponent<Text>();
        detil3 = transform.Find("root/detil3").GetComponent<Text>();
        // Each button routes by name to onClick on this object; only the close button does
        // something there, as no product is named for the buy buttons.
        EventInterface.AddOnEvent(btn1.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(btn2.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(btn3.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");

        string p1 = "";
        string p2 = "";
        string p3 = "";
        priceText1.text = p2;
        priceText2.text = p1;
        priceText3.text = p3;
        // Detail labels take otherInfo entries 2, 3 and 4 in order.
        detil1.text = otherInfo.getInfo(2);
        detil2.text = otherInfo.getInfo(3);
        detil3.text = otherInfo.getInfo(4);
    }
    public void onClick(GameObject go)
    {
        // Clicks from the three buy buttons fail this test and do nothing.
        if (go.transform == close_btn1)
        {
            // InBack pulls the panel back slightly before it shrinks to 0 over 0.4 s. Destroy
            // waits for OnKill.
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
