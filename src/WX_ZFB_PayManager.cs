/*
 * Singleton bridge to the Android activity for WeChat and Alipay payments and for version checks.
 * A caller registers a callback object and method names with UsePayManager, and BuyProduct calls
 * into the activity. The activity answers through PayResult_WX, PayResult_ZFB and onReqGetVersion,
 * and the results are relayed with SendMessage. Each time the app regains focus it asks the
 * activity to query orders, unless GameManager.是否是审核包 is set.
 */
using UnityEngine;

public class WX_ZFB_PayManager : MonoBehaviour
{
	private static WX_ZFB_PayManager Instance;

	private GameObject CallBOBJ;

	public int Version;

	public int NewVersion;

	public string updataURL;

	private string CbSuccessMethod;

	private string CbFailMethod;

	private string payProductID = "";

	/// <summary>
	/// On first use this creates a new GameObject holding the component. Awake then sets Instance
	/// again and keeps the object across scene loads.
	/// </summary>
	public static WX_ZFB_PayManager GetInstance()
	{
		if (Instance == null)
		{
			Instance = new GameObject
			{
				name = "WX_ZFB_PayManager"
			}.AddComponent(typeof(WX_ZFB_PayManager)) as WX_ZFB_PayManager;
		}
		return Instance;
	}

	/// <summary>
	/// Must be called before a purchase; without a callback object, success and failure results are
	/// dropped.
	/// </summary>
	public void UsePayManager(GameObject cbOBJ, string successMethod, string FailMethod)
	{
		CallBOBJ = cbOBJ;
		CbSuccessMethod = successMethod;
		CbFailMethod = FailMethod;
	}

	private void Awake()
	{
		Instance = this;
		Object.DontDestroyOnLoad(base.gameObject);
		bool flag = GameManager.是否是审核包;
	}

	private void checkVersion()
	{
		StartCoroutine(UploadConfig());
	}

	private System.Collections.IEnumerator UploadConfig()
	{
		// Appended as the v query parameter, so each request URL differs.
		string localtime = System.DateTime.Now.ToString("yyyymmddhhmmss");
		WWW www = new WWW(GameManager.updataURL + "/" + GameManager.GameID + ".txt?v=" + localtime);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(www.error);
			yield break;
		}
		// Expects the version number on the first line and the update URL on the second. A shorter
		// or non-numeric response throws and ends the coroutine.
		string[] array = www.text.Split('\n');
		NewVersion = int.Parse(array[0]);
		updataURL = array[1];
		// The update panel is loaded under Canvas_ui/Root only when the remote version is newer
		// than the version reported by the activity.
		if (NewVersion > Version)
		{
			PanelManager.GetInstance().LoadOther("Prefabs/public/upDataPanel", GameObject.Find("Canvas_ui/Root").transform);
		}
	}

	private void getVersion()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("getVersion");
	}

	/// <summary>
	/// Parse failures are swallowed, so the version check is simply skipped.
	/// </summary>
	public void onReqGetVersion(string Version)
	{
		try
		{
			this.Version = int.Parse(Version);
			checkVersion();
		}
		catch
		{
		}
	}

	public void BuyProduct(string type, string productID, float price, string boby = "")
	{
		// Stored so that PayResult_WX can report it on success. Types other than "WX" and "ZFB" do
		// nothing.
		payProductID = productID;
		if (type == "WX")
		{
			_PayWX(productID, price);
		}
		else if (type == "ZFB")
		{
			_PayZFB(productID, price, boby);
		}
	}

	private string GetProductBoby(string productID)
	{
		if (productID == "XX")
		{
			return "超级大礼包";
		}
		return productID;
	}

	public void PayFail(string info)
	{
		if ((bool)CallBOBJ)
		{
			CallBOBJ.SendMessage(CbFailMethod, info);
		}
	}

	private void _PayWX(string productID, float price)
	{
		string productBoby = GetProductBoby(productID);
		// The price is multiplied by 100 and sent as a string; for example, 6 becomes "600".
		float num = price * 100f;
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("getPayWeiXin", productBoby, string.Concat(num));
	}

	/// <summary>
	/// Only "SUCCESS", "NOTPAY" and "PAYERROR" are handled; any other result is ignored.
	/// </summary>
	public void PayResult_WX(string info)
	{
		if (info == "SUCCESS")
		{
			print(payProductID + "  购买成功！");
			if ((bool)CallBOBJ)
			{
				CallBOBJ.SendMessage(CbSuccessMethod, payProductID);
			}
		}
		else if (info == "NOTPAY")
		{
			PayFail("支付被取消");
		}
		else if (info == "PAYERROR")
		{
			PayFail("支付失败");
		}
	}

	private void _PayZFB(string productID, float price, string productBoby)
	{
		if (productBoby == "")
		{
			productBoby = productID;
		}
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<string>("Alipay", productBoby, productID, string.Concat(price));
	}

	/// <summary>
	/// Forwards the result text itself, not the product id, to the success method.
	/// </summary>
	public void PayResult_ZFB(string info)
	{
		if ((bool)CallBOBJ)
		{
			CallBOBJ.SendMessage(CbSuccessMethod, info);
		}
	}

	private void Update()
	{
	}

	private void OnApplicationFocus(bool hasFocus)
	{
		if (GameManager.是否是审核包)
		{
			return;
		}
		if (!hasFocus)
		{
			return;
		}
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("reqOrderQuery");
	}

	public void printLog(string log)
	{
		print(log);
	}
}
