/*
 * Runs the store through PayManager with one back-end at a time, ZFB_WXPay or unityPay, added to
 * the object Store builds. GameManager.isDbug decides whether a buy reaches the platform; the
 * tests clear it to reach the Android and store calls recorded in AndroidJavaObject.Calls and
 * StoreStandIn.Calls. A reward lands only when a paid answer arrives, through PayResult_WX or
 * CompletePurchase, and shows as the tip count or the ads pref.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>J41: store and payment (GameManager.showStore, PayManager and its back-ends).</summary>
public class J41_StorePaymentTests
{
	/// <summary>The scene's store object: PayManager beside its back-end, as the back-ends' answers expect.</summary>
	static PayManager Store<T>() where T : PayBase
	{
		// Built inactive so paybase is set before PayManager starts.
		var go = GameHost.Obj("PayManager", null, false);
		var pay = go.AddComponent<PayManager>();
		pay.paybase = go.AddComponent<T>();
		go.SetActive(true);
		UnityHost.Step();
		return pay;
	}

	static string Message() => GameHost.Find("Canvas_ui/Root/messageBox/root/message").GetComponent<Text>().text;

	[Fact]
	public void WeChatBuyIsCancelledThenGrantedOnlyByAPaidAnswer()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		var pay = Store<ZFB_WXPay>();
		Assert.True(GameManager.storeInitOk);
		Assert.Equal(1, PlayerPrefs.GetInt("hasInit"));
		UnityHost.Click("Canvas_ui/Root/homePanel/root/removeAd_btn");   // shown once the store is up
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/shopPanel"));
		UnityHost.Click("Canvas_ui/Root/homePanel/root/sport_btn");
		UnityHost.Step();
		foreach (var panel in new[] { "Canvas_ui/Root/shopPanel", "Canvas_ui/Root/homePanel/DSPanel" })
		{
			UnityHost.Click(panel + "/root/close");
			UnityHost.Run(0.5f);
			Assert.Null(GameHost.Find(panel));
		}

		GameManager.isDbug = false;   // the release build: the buy goes to the platform
		pay.Buyproduct("6_tips");
		// The panel shows 12 tips for 6_tips, and the WeChat call below is checked for 300 as its
		// second argument.
		Assert.Equal("购买信息：12个提示 3 元", GameHost.Find("Canvas_ui/Root/WX_ZFB_payPanel/root/tt").GetComponent<Text>().text);
		UnityHost.Click("Canvas_ui/Root/WX_ZFB_payPanel/root/WXBtn");
		Assert.NotNull(GameHost.Find("Canvas_scene/waiting(Clone)"));
		UnityHost.Run(0.5f);
		// The recorded call answers as cancelled: the waiting panel goes, the message shows and
		// the tip count stays at 1.
		Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "getPayWeiXin" && (string)c.Args[1] == "300");
		Assert.Null(GameHost.Find("Canvas_scene/waiting(Clone)"));
		Assert.Equal("支付被取消", Message());
		Assert.Equal(1, GameManager.GetInstance().getTipsCount());

		// A SUCCESS answer sent to WX_ZFB_PayManager adds the 12 tips, taking the count from 1 to
		// 13.
		GameHost.Find("WX_ZFB_PayManager").SendMessage("PayResult_WX", "SUCCESS");   // a paid answer
		Assert.Equal(13, GameManager.GetInstance().getTipsCount());
		GameHost.NoErrors();
	}

	[Fact]
	public void TheDebugBuildsBuyAndAnUnpaidStoreGrantNothing()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		var pay = Store<unityPay>();
		// With isDbug as shipped, nothing reaches the store and remove_ad sets no ads flag.
		pay.Buyproduct("remove_ad");   // GameManager.isDbug as shipped
		UnityHost.Run(0.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("ads"));
		Assert.DoesNotContain(StoreStandIn.Calls, c => c.StartsWith("InitiatePurchase"));

		GameManager.isDbug = false;
		// InitiatePurchase only starts the buy. The tips arrive with CompletePurchase, 1 plus 40
		// making 41.
		pay.Buyproduct("40_tips");
		UnityHost.Run(0.5f);
		Assert.Contains("InitiatePurchase 40_tips", StoreStandIn.Calls);
		Assert.Equal(1, GameManager.GetInstance().getTipsCount());
		StoreStandIn.CompletePurchase("40_tips");
		Assert.Equal(41, GameManager.GetInstance().getTipsCount());
		StoreStandIn.CompletePurchase("remove_ad");
		Assert.Equal(1, PlayerPrefs.GetInt("ads"));
		GameHost.NoErrors();
	}

	[Fact]
	public void PayFailShowsTheMessageAndOffersTheVideoOnlyWhenCancelled()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		// Waits 2.5 s after home before the store is built.
		UnityHost.Run(2.5f);
		var pay = Store<ZFB_WXPay>();
		// A failure shows its message but no video. Only the cancel message leads to ShowVideo,
		// and then exactly once.
		pay.payFail("支付失败");
		Assert.Equal("支付失败", Message());
		UnityHost.Run(0.5f);
		Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Method == "ShowVideo");
		Object.DestroyImmediate(GameHost.Find("Canvas_ui/Root/messageBox"));
		pay.payFail("支付取消");
		Assert.Equal("支付取消", Message());
		UnityHost.Run(0.5f);
		Assert.Single(AndroidJavaObject.Calls, c => c.Method == "ShowVideo");
		GameHost.NoErrors();
	}
}
