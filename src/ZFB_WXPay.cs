/*
 * A payment back-end that hands purchases to WX_ZFB_PayManager, registering this GameObject with
 * OnBuy and payFail as callback names. Buyproduct closes the waiting indicator and opens a
 * WX_ZFB_payPanel for the product under Canvas_ui/Root.
 */
using UnityEngine;

public class ZFB_WXPay : PayBase
{
    public override void init()
    {
        WX_ZFB_PayManager.GetInstance().UsePayManager(gameObject, "OnBuy", "payFail");
        initFinish();
    }
    public override void Buyproduct(string productName)
    {
        GameObject.Find("GameManager").SendMessage("closeWaiting");
        GameObject Pan = (GameObject)PanelManager.GetInstance().LoadOther("Prefabs/public/WX_ZFB_payPanel", GameObject.Find("Canvas_ui/Root").transform);
        Pan.GetComponent<WX_ZFB_payPanel>().SetpayItem(productName);
    }
    public override void OnBuy(string productName)
    {

        // productName arrives as the catalog key itself, so no id mapping is needed.
        GameManager.GetInstance().showMessage("恭喜", "商品<" + PayManager.productBoby[productName] + ">购买成功，感谢您的支持！");
        base.OnBuy(productName);
    }

}
