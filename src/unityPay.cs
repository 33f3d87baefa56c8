/*
 * A payment back-end on Unity IAP. init registers seven product ids with their types and starts
 * UnityPurchasing with this object as the IStoreListener. OnInitialized reports readiness to
 * PayBase and keeps the controller that Buyproduct and GetPrice use. Buyproduct refuses with a
 * message while PayManager.initFinish is false. ProcessPurchase sends OnBuy with the product id
 * and completes the transaction at once. Failed purchases send "Failed" to the GameManager object.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class unityPay : PayBase, IStoreListener
{
    public IStoreController controller;
    public IExtensionProvider extensions;
    public override void init()
    {
        print("unityPay--init()");
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //3.只需在使用`AddProduct(productID, productType)`接口时添加对应的商品和商品类型  
        builder.AddProduct("remove_ad", ProductType.NonConsumable);
// remove_ad and all_tips2 are NonConsumable, owned once; the others are Consumable and can be
// bought again.
builder.AddProduct("all_tips2", ProductType.NonConsumable);
builder.AddProduct("first_recharge", ProductType.Consumable);
builder.AddProduct("mini_game_pass", ProductType.Consumable);
        builder.AddProduct("6_tips", ProductType.Consumable);
        builder.AddProduct("25_tips", ProductType.Consumable);
        builder.AddProduct("40_tips", ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }
    public override void Buyproduct(string productName)
    {
        if (!PayManager.initFinish)
        {
            GameManager.GetInstance().showMessage("Failed", "Store not ready");
            GameObject.Find("GameManager").SendMessage("closeWaiting");
            return;
        }
        // The name must equal one of the ids added in init.
        controller.InitiatePurchase(productName);
    }
    public override string GetPrice(string productName)
    {

        Product[] items = controller.products.all;
        foreach (Product t in items)
        {
            if (t.definition.id == productName)
            {
                // Returns "" when the id is not in the store or its localized price is null.
                return t.metadata.localizedPriceString ?? "";
            }
        }
        return "";
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        print("OnInitialized--ok");

        this.initFinish();
        this.controller = controller;
        this.extensions = extensions;
    }
    //购买完成
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // PayManager, beside this back-end, grants it (as the WeChat/Alipay answer reaches it by SendMessage).
        SendMessage("OnBuy", e.purchasedProduct.definition.id);

        // Complete tells Unity IAP the transaction is finished, so it is not delivered again as
        // pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        // The product and the failure reason are both ignored.
        GameObject.Find("GameManager").SendMessage("Failed");
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Initialize Faild");
    }
    public override void Restore()
    {
        // Before the store is ready, this only closes the waiting indicator; once ready, it does
        // nothing.
        if (!PayManager.initFinish)
        {
            GameObject.Find("GameManager").SendMessage("closeWaiting");
            return;
        }

    }
}
