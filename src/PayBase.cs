/*
 * Base payment backend that PayManager calls. Subclasses override its empty purchase hooks, and
 * initFinish marks the store ready in PayManager, GameManager and saved prefs.
 */
using UnityEngine;

public class PayBase : MonoBehaviour
{
	public virtual void OnBuy(string productName)
	{
	}

	public virtual void init()
	{
	}

	public virtual void initFinish()
	{
		PayManager.initFinish = true;
		GameManager.storeInitOk = true;
		PlayerPrefs.SetInt("hasInit", 1);
		if ((bool)homePanel.instance)
		{
			homePanel.instance.storeIsInitOk();
		}
	}

	public virtual string GetPrice(string productName)
	{
		// Formats a price such as 6 as "6 元". It throws KeyNotFoundException for any name that
		// productPrice lacks, such as the unlock_level ids.
		return PayManager.productPrice[productName] + " 元";
	}

	public virtual void payFail(string info)
	{
	}

	public virtual void Buyproduct(string productName)
	{
	}

	public virtual void Restore()
	{
	}

	public virtual void showLog(string info)
	{
		print(info);
	}
}
