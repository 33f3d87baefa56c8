/*
 * Holds the product catalogue and routes purchases between game code and a PayBase backend. Start
 * fills the static price, description and gold tables and then calls paybase.init, so price
 * lookups work only after Start. Buyproduct sends a request to the backend, or goes straight to
 * paybase.OnBuy when GameManager.isDbug is set. Delivery happens in OnBuy, which maps each product
 * id to its reward, and payFail shows errors to the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class PayManager : MonoBehaviour
{
	/// <summary>
	/// Set to true by PayBase.initFinish when the backend reports that the store is ready.
	/// </summary>
	public static bool initFinish = false;

	public const string ADS = "remove_ad";

	public const string ALLTIP = "all_tips2";

	public const string GOLD30 = "3";

	public const string FRISTPAY = "first_recharge";

	public const string GAMEPASS = "mini_game_pass";

	public const string TIPS_6 = "6_tips";

	public const string TIPS_13 = "25_tips";

	public const string TIPS_30 = "40_tips";

	public const string UNLOCK2 = "unlock_level_2";

	public const string UNLOCK3 = "unlock_level_3";

	public const string UNLOCK4 = "unlock_level_4";

	public const string UNLOCK5 = "unlock_level_5";

	public const string UNLOCK6 = "unlock_level_6";

	public const string UNLOCK7 = "unlock_level_7";

	public const string UNLOCK8 = "unlock_level_8";

	public const string UNLOCK9 = "unlock_level_9";

	public const string UNLOCK10 = "unlock_level_10";

	/// <summary>
	/// Must be non-null before Start runs, because Start calls init on it and every purchase call
	/// goes through it.
	/// </summary>
	public PayBase paybase;

	/// <summary>
	/// Static tables keyed by the product-id strings and shared with PayBase and WX_ZFB_payPanel.
	/// For example, "6_tips" has price 3 and the description shown in the pay panel.
	/// </summary>
	public static Dictionary<string, float> productPrice = new Dictionary<string, float>();

	public static Dictionary<string, string> productBoby = new Dictionary<string, string>();

	/// <summary>
	/// Gold amounts exist for five products only; the tips packs and level unlocks have no entry.
	/// </summary>
	public static Dictionary<string, int> GoldS = new Dictionary<string, int>();

	/// <summary>
	/// Replaced on every Buyproduct call with the current UTC file time, which counts
	/// 100-nanosecond ticks, written as a decimal string.
	/// </summary>
	private string orldID = "";

	private void Start()
	{
		// The tables are filled before paybase.init, so the backend finds prices already present
		// while it initializes.
		initproductInfo();
		paybase.init();
	}

	/// <summary>
	/// Add on these static dictionaries throws ArgumentException on a duplicate key. A second run
	/// in the same process, for example from another PayManager instance, fails at the first entry.
	/// </summary>
	private void initproductInfo()
	{
		productPrice.Add("remove_ad", 1f);
		productPrice.Add("all_tips2", 25f);
		productPrice.Add("3", 6f);
		productPrice.Add("mini_game_pass", 1f);
		productPrice.Add("first_recharge", 1f);
		productPrice.Add("6_tips", 3f);
		productPrice.Add("25_tips", 6f);
		productPrice.Add("40_tips", 12f);
		productBoby.Add("remove_ad", "去除游戏内广告");
		productBoby.Add("all_tips2", "所有关卡全部提示");
		productBoby.Add("3", "30个金币");
		productBoby.Add("mini_game_pass", "跳过一个小游戏");
		productBoby.Add("first_recharge", "一元首充");
		productBoby.Add("6_tips", "12个提示");
		productBoby.Add("25_tips", "25个提示");
		productBoby.Add("40_tips", "40个提示");
		GoldS.Add("remove_ad", 0);
		GoldS.Add("all_tips2", 0);
		GoldS.Add("3", 30);
		GoldS.Add("mini_game_pass", 0);
		GoldS.Add("first_recharge", 15);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Always returns an empty string, whatever the level.
	/// </summary>
	public static string GetProductName(int level)
	{
		return "";
	}

	/// <summary>
	/// Sends Failed to the GameManager object, shows info in a message box, and opens the SD panel
	/// only when info is exactly "支付取消".
	/// </summary>
	public void payFail(string info)
	{
		GameObject.Find("GameManager").SendMessage("Failed");
		GameManager.GetInstance().showMessage("提示", info, null);
		if (info == "支付取消")
		{
			GameManager.GetInstance().showSDPanel();
		}
	}

	public string GetPrice(string productName)
	{
		return paybase.GetPrice(productName);
	}

	public void Buyproduct(string productName)
	{
		orldID = System.DateTime.Now.ToFileTimeUtc().ToString();
		// In debug mode this calls paybase.OnBuy instead of paybase.Buyproduct, so no payment
		// request is made.
		if (GameManager.isDbug)
		{
			paybase.OnBuy(productName);
		}
		else
		{
			paybase.Buyproduct(productName);
		}
	}

	/// <summary>
	/// Grants the reward for a paid product id. For every id it first closes the waiting indicator
	/// and records the recharge achievement. An id that matches no case falls through with no
	/// reward.
	/// </summary>
	public void OnBuy(string productName)
	{
		GameObject.Find("GameManager").SendMessage("closeWaiting");
		GameManager.GetInstance().showCJ("充值任意金额");
		switch (productName)
		{
		case "remove_ad":
			PlayerPrefs.SetInt("ads", 1);
			GameManager.GetInstance().deleADS();
			GameObject.Find("GameManager").SendMessage("RestoreAds");
			if ((bool)NowShowADPanel.instance)
			{
				NowShowADPanel.instance.close();
			}
			break;
		case "all_tips2":
			GameManager.GetInstance().RestoreAds();
			PlayerPrefs.SetInt("allTip", 1);
			// The Buyhelp message goes out only when no home panel exists.
			if (!homePanel.instance)
			{
				GameObject.Find("GameManager").SendMessage("Buyhelp");
			}
			GameManager.GetInstance().SetbuyPageCount();
			break;
		case "3":
			GameManager.GetInstance().setGoldCount(35);
			if ((bool)helpPanel.instance)
			{
				helpPanel.instance.upDataGoldShow();
			}
			break;
		case "first_recharge":
			// Gives 6 tips and stores firstPay, then hides the first-buy offer if a store panel is
			// open.
			GameManager.GetInstance().ChangeTipsCount(6);
			PlayerPrefs.SetInt("firstPay", 1);
			if ((bool)storePanel.instances)
			{
				storePanel.instances.heidFirstBuy();
			}
			break;
		case "mini_game_pass":
			// Applies only when a mini game is pending. After it is marked passed, the pending
			// name and transform are cleared, so a repeated delivery does nothing.
			if (GameManager.xiaoGame != "")
			{
				PlayerPrefs.SetInt("xiaoGamePass" + GameManager.xiaoGame, 1);
				if ((bool)GameManager.xiaoGameTR)
				{
					GameManager.xiaoGameTR.GetComponent<baseGuizi>().onOpen();
				}
				GameManager.xiaoGame = "";
				GameManager.xiaoGameTR = null;
			}
			break;
		case "6_tips":
			GameManager.GetInstance().ChangeTipsCount(12);
			break;
		case "25_tips":
			GameManager.GetInstance().ChangeTipsCount(25);
			break;
		case "40_tips":
			GameManager.GetInstance().ChangeTipsCount(40);
			break;
		// Each unlock case unlocks level N and then loads that level at once.
		case "unlock_level_2":
			GameManager.UnlockLevel(2);
			GameManager.GetInstance().loadLevel(2);
			break;
		case "unlock_level_3":
			GameManager.UnlockLevel(3);
			GameManager.GetInstance().loadLevel(3);
			break;
		case "unlock_level_4":
			GameManager.UnlockLevel(4);
			GameManager.GetInstance().loadLevel(4);
			break;
		case "unlock_level_5":
			GameManager.UnlockLevel(5);
			GameManager.GetInstance().loadLevel(5);
			break;
		case "unlock_level_6":
			GameManager.UnlockLevel(6);
			GameManager.GetInstance().loadLevel(6);
			break;
		case "unlock_level_7":
			GameManager.UnlockLevel(7);
			GameManager.GetInstance().loadLevel(7);
			break;
		case "unlock_level_8":
			GameManager.UnlockLevel(8);
			GameManager.GetInstance().loadLevel(8);
			break;
		case "unlock_level_9":
			GameManager.UnlockLevel(9);
			GameManager.GetInstance().loadLevel(9);
			break;
		case "unlock_level_10":
			GameManager.UnlockLevel(10);
			GameManager.GetInstance().loadLevel(10);
			break;
		}
	}

	public void Restore()
	{
		paybase.Restore();
	}
}
