// Stand-in for Unity Ads, legacy API (UnityEngine.Advertisements): every placement is ready and a shown
// ad plays to the end: the ShowOptions.resultCallback gets ShowResult.Finished on the next frame. Calls are
// recorded in AdvertisementStandIn.Calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId)
		{
			AdvertisementStandIn.Calls.Add("IsReady " + placementId);
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			AdvertisementStandIn.Calls.Add("Show " + placementId);
			var callback = showOptions?.resultCallback;
			UnityHost.Later(() => callback?.Invoke(ShowResult.Finished));
		}
	}

	/// <summary>Test-facing side of the ads stand-in (not part of Unity Ads).</summary>
	public static class AdvertisementStandIn
	{
		/// <summary>Every call, in order: "IsReady placement", "Show placement".</summary>
		public static readonly List<string> Calls = new List<string>();

		static AdvertisementStandIn()
		{
			UnityHost.ResetHooks.Add(Calls.Clear);
		}
	}
}
