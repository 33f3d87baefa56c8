/*
 * Popup that shows one product's description and price and lets the player pay by WeChat or
 * Alipay. SetpayItem must run before any click, because Click reads productID from the PayManager
 * tables. Any click, including one on the background or the panel itself, closes the popup with a
 * shrink tween. The isclose flag ignores further clicks while the tween plays.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WX_ZFB_payPanel : MonoBehaviour
{
	private Transform root;

	private Transform WXBtn;

	private Transform ZFBBtn;

	private Transform bg;

	private Transform closeBtn;

	private string productID;

	private bool isclose;

	private Text productBoby;

	private void Awake()
	{
		root = base.transform.Find("root");
		productBoby = root.Find("tt").GetComponent<Text>();
		WXBtn = root.Find("WXBtn");
		ZFBBtn = root.Find("ZFBBtn");
		bg = root.Find("bg");
		closeBtn = root.Find("closeBtn");
		root.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutBack);
		NewEventInterface.AddOnEvent(WXBtn, Click);
		NewEventInterface.AddOnEvent(ZFBBtn, Click);
		NewEventInterface.AddOnEvent(base.transform, Click);
		NewEventInterface.AddOnEvent(bg, Click);
		NewEventInterface.AddOnEvent(closeBtn, Click);
	}

	public void SetpayItem(string productID)
	{
		this.productID = productID;
		// Throws KeyNotFoundException for a product missing from either table.
		productBoby.text = "购买信息：" + PayManager.productBoby[productID] + " " + PayManager.productPrice[productID] + " 元";
	}

	private void Click(Transform tr)
	{
		if (isclose)
		{
			return;
		}
		if (tr == WXBtn)
		{
			GameManager.GetInstance().showWaiting(30);
			WX_ZFB_PayManager.GetInstance().BuyProduct("WX", productID, PayManager.productPrice[productID]);
		}
		else if (tr == ZFBBtn)
		{
			GameManager.GetInstance().showWaiting(30);
			// Alipay also receives a description built from the product text, "--" and the game
			// id.
			WX_ZFB_PayManager.GetInstance().BuyProduct("ZFB", productID, PayManager.productPrice[productID], PayManager.productBoby[productID] + "--" + GameManager.GameID);
		}
		Close();
	}

	private void Close()
	{
		isclose = true;
		root.DOScale(new Vector3(0f, 0f, 0f), 0.4f).SetEase(Ease.InBack).OnKill(delegate
		{
			Object.Destroy(base.gameObject);
		});
	}
}
