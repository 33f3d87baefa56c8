/*
 * Store panel whose Awake schedules destruction of its own GameObject, so an instance removes
 * itself in the same frame it is created. OnDestroy then removes changeTips from GameManager's tip
 * event and clears the static instances. The remaining members route store clicks. Purchase
 * buttons call showWaiting(30) and start a GameManager purchase by product id. The free-tip
 * buttons open the SD panel. changeGoldToTip trades gold for tips at fixed prices.
 */
using UnityEngine;
using UnityEngine.UI;

public class storePanel : MonoBehaviour
{
    Transform allTipBtn, removeADBtn, ReStoreBtn,scrollRoot,close_btn1, firstPayBtn, freeTip,firstPayEd, freeTip2;
    public Transform tip6, tip13, tip30;
    bool isClick;
    public Text myTips;
    public Text price1, price2, price3, price4, price5, price6;
    public static storePanel instances;
    Text text1, text2, text4;
    private void Awake()
    {
        Destroy(gameObject);
    }
    public void heidFirstBuy()
    {
        // Swaps the first-purchase button for its already-bought marker.
        firstPayEd.gameObject.SetActive(true);
        firstPayBtn.gameObject.SetActive(false);
    }
    void changeTips()
    {
        myTips.text = "X " + GameManager.GetInstance().getTipsCount();
    }

    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == allTipBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.GetInstance().buyAllHelp();
        }
        else if (tr == removeADBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.BuyAD();
        }
        else if (tr == ReStoreBtn)
        {
            GameManager.GetInstance().showWaiting(30);
        }
        else if(tr == freeTip || tr == freeTip2)
        {
            GameManager.GetInstance().showSDPanel();
            Destroy(gameObject);
        }else if(tr == firstPayBtn)
        {
            // The first-recharge product is requested only while the firstPay key is still 0 or
            // missing.
            if (PlayerPrefs.GetInt("firstPay", 0) == 0)
            {
                GameManager.GetInstance().showWaiting(30);
                GameManager.GetInstance().BuyProduct("first_recharge");
            }
        }
        else if (tr == tip6)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.GetInstance().BuyProduct("6_tips");
        }
        else if (tr == tip13)
        {
            GameManager.GetInstance().showWaiting(30);
            // tip13 requests the product id "25_tips", and tip30 requests "40_tips".
            GameManager.GetInstance().BuyProduct("25_tips");
        }
        else if (tr == tip30)
        {
            GameManager.GetInstance().showWaiting(30);
            GameManager.GetInstance().BuyProduct("40_tips");
        }else if(tr == close_btn1)
        {
            Destroy(gameObject);
        }
    }
    void changeGoldToTip(int tip)
    {
        // Prices are 6→30, 13→60 and 30→120 gold. Any other count keeps needGold at 0, so the
        // purchase always passes the gold check.
        int needGold = 0;
        if (tip == 6)
        {
            needGold = 30;
        }
        else if (tip == 13)
        {
            needGold = 60;
        }
        else if (tip == 30)
        {
            needGold = 120;
        }
        if (GameManager.GetInstance().getGoldCount() < needGold)
        {
            GameManager.GetInstance().showMessage("提示", "金币不足！", null);
        }else
        {
            // setGoldCount receives the negated cost, and the tip count is changed only on this
            // branch.
            GameManager.GetInstance().setGoldCount(-needGold);
            GameManager.GetInstance().showMessage("恭喜", "购买成功！", null);
            GameManager.GetInstance().ChangeTipsCount(tip);
        }
        
    }
    void Update()
    {
        
    }

    /// <summary>
    /// This runs for the destruction scheduled in Awake as well, so the event is unregistered and
    /// instances is cleared in every case.
    /// </summary>
    private void OnDestroy()
    {
        GameManager.GetInstance().DeleEvent_tip(changeTips);
        instances = null;
    }
}
