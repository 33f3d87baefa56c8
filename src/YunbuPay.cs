/*
 * A payment back-end that drives an Android Java class through Unity's AndroidJavaClass bridge.
 * init fetches the Java singleton, reports readiness to PayBase and then calls initSdk. Buyproduct
 * maps a product name to a numeric id and sends that id with the PayManager body and price tables
 * as strings. The Java side answers with JSON that ybConfig parses: OnBuy maps the numeric
 * productId back to a name for PayBase, and the two fail callbacks forward to payFail.
 * getProductID and getProductName must stay mirror images.
 */
using UnityEngine;

public class YunbuPay : PayBase
{
    private string sdkClase = "com.rentador.yunbuSDK.YunbuPay";
    AndroidJavaClass jc;
    AndroidJavaObject currentActivity;
    public override void init()
    {
        jc = new AndroidJavaClass(sdkClase);
        currentActivity = jc.CallStatic<AndroidJavaObject>("instance");
        // PayBase is told init has finished before initSdk is called on the Java side.
        initFinish();
        currentActivity.Call("initSdk");
    }
    private int getProductID(string productName)
    {
        switch (productName)
        {
            case "remove_ad":
                return 1;
            case "all_tips2":
                return 2;
            case "3":
                return 3;
            case "first_recharge":
                return 4;
            case "mini_game_pass":
                return 5;
        }
        // Unknown names give 0, and getProductName maps 0 to "", so the pair never round-trips
        // such a name.
        return 0;
    }
    private string getProductName(int id)
    {
        switch (id)
        {
            case 1:
                return "remove_ad";
            case 2:
                return "all_tips2";
            case 3:
                return "3";
            case 4:
                return "first_recharge";
            case 5:
                return "mini_game_pass";
        }
        return "";
    }
    public override void Buyproduct(string productName)
    {
        print("buy");

        // The id and price go over as strings by concatenating "". For example, "first_recharge"
        // is sent as "4".
        currentActivity.Call("buyproduct", getProductID(productName) + "", PayManager.productBoby[productName], PayManager.productPrice[productName] + "");
    }
    public override void OnBuy(string productName)
    {
        ybConfig data = ybConfig.CreateFromJSON(productName);

        print("con.orderID =" + data.orderID);
        print("con.productId =" + data.productId);
        productName = data.productId;
        // productId must be a numeric string, or int.Parse throws. For example, "2" maps to
        // "all_tips2", which is then used for the message lookup and for PayBase.
        GameManager.GetInstance().showMessage("恭喜", "商品<" + PayManager.productBoby[getProductName(int.Parse(productName))] + ">购买成功，感谢您的支持！");
        base.OnBuy(getProductName(int.Parse(productName)));
    }
    public void payOtherFail(string productName)
    {
        ybConfig data = ybConfig.CreateFromJSON(productName);

        print("con.orderID =" + data.orderID);
        print("con.productId =" + data.productId);
        // Forwards the parsed product id, while payFail below forwards a fixed cancellation
        // message instead.
        base.payFail(data.productId);
    }
    public void payFail(string productName)
    {
        ybConfig data = ybConfig.CreateFromJSON(productName);

        print("con.orderID =" + data.orderID);
        print("con.productId =" + data.productId);
        base.payFail("支付取消");
    }
    public void QuitGame(string info)
    {
        // The info argument is ignored.
        Application.Quit();
    }

}
/// <summary>
/// JsonUtility fills the public fields by name, and any field absent from the JSON keeps its
/// default (0 or null).
/// </summary>
public class ybConfig
{
    public int orderID;
    public string productId;
    //产生Config的数据
    public static ybConfig CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<ybConfig>(jsonString);
    }
}//装载接口数据的类
