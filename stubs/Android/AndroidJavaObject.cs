// Stand-in for UnityEngine.AndroidJavaObject / AndroidJavaClass (Unity's bridge to Java on Android),
// with the Java side played by a plain device: the vivo SDK bridge ("com.ixlaro.vivosdk.VivoSdkClass")
// initialises and always has an ad ready, and a shown video completes; the payment SDKs (Yunbu
// "com.rentador.yunbuSDK.YunbuPay", WeChat/Alipay through "com.unity3d.player.UnityPlayer".currentActivity)
// never take money and answer cancelled. Java answers the game as UnitySendMessage does:
// GameObject.Find(name).SendMessage(method, arg), on a later frame than the call (UnityHost.Later),
// never inside Call. Every call is recorded in AndroidJavaObject.Calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>One call into Java: Kind is "Call", "CallStatic" or "GetStatic" (Method is then the field name).</summary>
		public sealed class CallRecord
		{
			public string ClassName { get; }
			public string Kind { get; }
			public string Method { get; }
			public object[] Args { get; }
			internal CallRecord(string className, string kind, string method, object[] args)
			{ ClassName = className; Kind = kind; Method = method; Args = args; }
			public override string ToString() =>
				ClassName + "." + Method + (Kind == "GetStatic" ? "" : "(" + string.Join(", ", Args.Select(a => a ?? "null")) + ")");
		}

		/// <summary>Every call into Java since the last engine reset, in order.</summary>
		public static readonly List<CallRecord> Calls = new List<CallRecord>();

		/// <summary>
		/// The GameObject that the Yunbu SDK answers (its Java side names it; the game does not pass it).
		/// Not part of Unity's API.
		/// </summary>
		public static string YunbuCallbackObject = "PayManager";

		internal readonly string className;

		static AndroidJavaObject()
		{
			UnityHost.ResetHooks.Add(() => { Calls.Clear(); Device.Reset(); });
		}

		internal AndroidJavaObject(string className, bool isClass) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Record("Call", methodName, args);
			Device.Call(this, methodName, args ?? new object[0]);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Record("Call", methodName, args);
			object r = Device.Call(this, methodName, args ?? new object[0]);
			return r is T t ? t : default(T);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Record("CallStatic", methodName, args);
			object r = Device.CallStatic(className, methodName, args ?? new object[0]);
			return r is T t ? t : default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			Record("GetStatic", fieldName, null);
			object r = Device.GetStatic(className, fieldName);
			return r is T t ? t : default(T);
		}

		void Record(string kind, string method, object[] args) =>
			Calls.Add(new CallRecord(className, kind, method, (object[])(args ?? new object[0]).Clone()));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}

	/// <summary>The Java side: what each known class and method answers.</summary>
	static class Device
	{
		const string Vivo = "com.ixlaro.vivosdk.VivoSdkClass";
		const string Yunbu = "com.rentador.yunbuSDK.YunbuPay";
		const string UnityPlayer = "com.unity3d.player.UnityPlayer";
		/// <summary>WX_ZFB_PayManager.GetInstance names its object so; the Java side answers it by that name.</summary>
		const string PayManagerObject = "WX_ZFB_PayManager";

		sealed class VivoInstance : AndroidJavaObject
		{
			public string callbackObject;
			public VivoInstance() : base(Vivo, false) { }
		}

		static VivoInstance vivo;
		static AndroidJavaObject yunbu, activity;
		internal static void Reset() { vivo = null; yunbu = null; activity = null; }

		/// <summary>UnitySendMessage: delivered on a later frame than this one.</summary>
		static void Send(string target, string method, string arg) => UnityHost.Later(() =>
		{
			var go = GameObject.Find(target);
			if (go == null) { Debug.Log("[android] no GameObject " + target + " to receive " + method); return; }
			go.SendMessage(method, arg ?? "");
		});

		static string Str(object[] args, int i) => i < args.Length ? args[i]?.ToString() ?? "" : "";

		internal static object CallStatic(string className, string method, object[] args)
		{
			switch (className + "." + method)
			{
				case Vivo + ".GetInstance":
					// GetInstance(callbackObject, initCallback): the bridge answers initCallback once it is up.
					vivo = vivo ?? new VivoInstance();
					vivo.callbackObject = Str(args, 0);
					if (args.Length > 1) Send(vivo.callbackObject, Str(args, 1), "");
					return vivo;
				case Yunbu + ".instance":
					return yunbu = yunbu ?? new AndroidJavaObject(Yunbu, false);
			}
			return null;
		}

		internal static object GetStatic(string className, string field)
		{
			if (className == UnityPlayer && field == "currentActivity")
				return activity = activity ?? new AndroidJavaObject(UnityPlayer + ".currentActivity", false);
			return null;
		}

		internal static object Call(AndroidJavaObject o, string method, object[] args)
		{
			if (o is VivoInstance v) { CallVivo(v, method, args); return null; }
			if (o.className == Yunbu)
			{
				if (method == "buyproduct")
				{
					// buyproduct(productId, body, price): the user cancels; the SDK reports the order as failed.
					string id = Str(args, 0).Replace("\\", "\\\\").Replace("\"", "\\\"");
					Send(AndroidJavaObject.YunbuCallbackObject, "payFail", "{\"orderID\":0,\"productId\":\"" + id + "\"}");
				}
				return null;
			}
			if (o.className == UnityPlayer + ".currentActivity")
			{
				switch (method)
				{
					case "getVersion":
						Send(PayManagerObject, "onReqGetVersion", "1");
						return null;
					case "getPayWeiXin":
						// getPayWeiXin(body, amountInFen): the user leaves WeChat without paying.
						Send(PayManagerObject, "PayResult_WX", "NOTPAY");
						return null;
					case "Alipay":
						// Alipay(body, productId, price): the user cancels (Alipay's result status 6001).
						Send(PayManagerObject, "PayFail", "支付被取消");
						return "resultStatus={6001};memo={用户中途取消};result={}";
					case "reqOrderQuery":
						// No paid order is ever pending.
						return null;
				}
			}
			return null;
		}

		// The vivo bridge. Callback names are VivoSdkManager.VivoSdkCallbackHandler's.
		static void CallVivo(VivoInstance v, string method, object[] args)
		{
			string to = v.callbackObject;
			switch (method)
			{
				case "InitSDK":            // InitSDK(appId): the SDK, then the ad SDK, is up
					Send(to, "InitAdSdkCallback", "true");
					break;
				case "RequestBanner":      // RequestBanner(bannerId, …)
					Send(to, "OnBannerLoadReady", Str(args, 0));
					break;
				case "RequestInterstial":  // RequestInterstial(interstialId)
					Send(to, "OnInterstialLoadReady", Str(args, 0));
					break;
				case "ShowInterstial":     // shown, then closed by the player
					Send(to, "OnInterstialClose", "");
					break;
				case "RequestVideo":       // RequestVideo(videoId) / LoadVideo(videoId)
				case "LoadVideo":
					Send(to, "OnVideoLoadReady", Str(args, 0));
					break;
				case "ShowVideo":          // watched to the end, then closed
					Send(to, "OnVideoComplete", "");
					break;
				case "OnExitClick":        // OnExitClick(callbackMethod): the player confirms the exit dialog
					Send(to, args.Length > 0 ? Str(args, 0) : "OnExitCallback", "");
					break;
				// ShowBanner, HideBanner, ShowSplash: shown or hidden; no answer.
			}
		}
	}
}
