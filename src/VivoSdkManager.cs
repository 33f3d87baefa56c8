/*
 * Drives the Vivo ad SDK on Android through a Java singleton and turns the SDK's string-named
 * callbacks back into manager state. Initialize sets up a persistent callback object and hands its
 * name to the Java side, and the resulting InitSdkCallback sends the app id. Show methods call
 * into Java when the matching ready flag is set and otherwise issue a request. Load, fail, close
 * and complete callbacks then update those flags, retry failed loads after five seconds and
 * preload the next ad. Off Android sdkInstance stays null, so most calls return without effect.
 */
using System;
using UniRx;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

public class VivoSdkManager: IInitializable
{
    private Settings _settings;
    AndroidJavaObject sdkInstance;
    AndroidJavaObject adSdkInstance;

    /// <summary>
    /// Set only by the callback handler. The interstitial and video flags go back to false when the
    /// ad closes, completes or fails to show.
    /// </summary>
    public bool IsBannerReady { get; private set; }
    
    public bool IsInterstialReady { get; private set; }
    
    public bool IsVideoReady { get; private set; }

    private bool InitFinish;
    /// <summary>
    /// Makes the first ShowBanner send a banner request. Nothing here clears it, so later shows
    /// only call ShowBanner on the Java side.
    /// </summary>
    private bool BannerRequested;

    private IDisposable RequestBannerDisposable;
    private IDisposable ShowBannerDisposable;
    private IDisposable RequestInterstialDisposable;
    private IDisposable ShowInterstialDisposable;
    private IDisposable RequestVideoDisposable;
    private IDisposable ShowVideoDisposable;

    private CompositeDisposable disposables;

    public static VivoSdkManager Instance;

    public VivoSdkManager(Settings settings)
    {
        _settings = settings;
    }

    /// <summary>
    /// Reward for the video now showing, which OnReward runs once and then clears.
    /// </summary>
    private Action onReward;
    
    public void Initialize()
    {
        // The Android side reaches the handler through this object's name, so it must not be
        // renamed; there is one such object, answering the instance in use.
        GameObject o = GameObject.Find("VivoSdkManager");
        if (o == null)
        {
            o = new GameObject("VivoSdkManager");
            o.AddComponent<VivoSdkCallbackHandler>();
            Object.DontDestroyOnLoad(o);
        }
        // Re-pointed on every Initialize, so callbacks go to the most recent manager even if the
        // object already existed.
        o.GetComponent<VivoSdkCallbackHandler>().Manager = this;

        disposables = new CompositeDisposable();
        
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass cls_VivoSdk = new AndroidJavaClass("com.ixlaro.vivosdk.VivoSdkClass");
            // Passes the callback object's name and the InitSdkCallback method name, and that
            // callback then calls InitSdk with the app id.
            sdkInstance = cls_VivoSdk.CallStatic<AndroidJavaObject>("GetInstance",o.name , "InitSdkCallback");
            return;
        }

        InitFinish = true;
    }

    public void RequestInterstial()
    {
        if (sdkInstance != null) sdkInstance.Call("RequestInterstial", _settings.InterstialId);
    }


    public void RequestVideo()
    {
        if (sdkInstance != null) sdkInstance.Call("RequestVideo", _settings.VideoId);
    }

    /// <summary>
    /// Keeps reward for OnReward; with no video ready it loads one and, if asked, shows the no-ads panel.
    /// </summary>
    public void ShowVideo(Action reward,bool showNoAdsPanel)
    {
        if (!IsVideoReady)
        {
            if (showNoAdsPanel) GameManager.GetInstance().showNoAdsPanel();
            LoadVideo();
            return;
        }
        onReward = reward;
        sdkInstance.Call("ShowVideo");
    }

    public void ShowInterstial()
    {
        // Without a ready interstitial this only requests one, so the user sees nothing until a
        // later call.
        if (IsInterstialReady) sdkInstance.Call("ShowInterstial");
        else RequestInterstial();
    }
    
    public void ShowBanner()
    {
        if (sdkInstance == null) return;
        if (!BannerRequested) RequestBanner();
        sdkInstance.Call("ShowBanner");
    }
    
    public void HideBanner()
    {
        if (sdkInstance != null) sdkInstance.Call("HideBanner");
    }

    public void ShowSplash()
    {
        if (sdkInstance != null) sdkInstance.Call("ShowSplash", _settings.SplashId);
    }

    public void QuitApplication()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Passes OnExitCallback by name, and the handler's OnExitCallback quits the
            // application.
            sdkInstance.Call("OnExitClick","OnExitCallback");
        }
    }

    void InitSdk()
    {
        sdkInstance.Call("InitSDK", _settings.AppId);
    }

    void InitAdSdk(bool success)
    {
    }

    void OnReward()
    {
        // Cleared after running so one shown video gives its reward once.
        onReward();
        onReward = null;
    }

    #region 请求

    void RequestBanner()
    {
        BannerRequested = true;
        sdkInstance.Call("RequestBanner", _settings.BannerId, _settings.BannerRefreshTime, _settings.BannerWidth, _settings.BannerHeight, _settings.Gravity);
    }

    void LoadVideo()
    {
        RequestVideo();
    }

    #endregion
    

    /// <summary>
    /// Method names must match the strings the Java side uses, as InitSdkCallback and
    /// OnExitCallback are passed to it by name.
    /// </summary>
    public class VivoSdkCallbackHandler : MonoBehaviour
    {
        public VivoSdkManager Manager;

        public void InitSdkCallback(string s)
        {
            Manager.InitSdk();
        }

        public void OnBannerLoadFail(string msg)
        {
            Debug.Log("----------------------加载Banner失败"+msg);
            // Waits five seconds, then requests again. Each failure schedules one more retry, with
            // no limit on their number.
            Observable.Start(() => { }).Delay(TimeSpan.FromSeconds(5)).Subscribe(_ =>
                {
                    Manager.RequestBanner();
                });
        }

        public void OnBannerLoadReady(string id)
        {
            Debug.Log("----------------------Banner准备好了");
            Manager.IsBannerReady = true;
        }

        public void InitAdSdkCallback(string s)
        {
            Manager.InitAdSdk(s == "true");
        }

        public void OnInterstialLoadReady(string s)
        {
            Debug.Log("----------------------插页准备好了");
            Manager.IsInterstialReady = true;
        }

        public void OnInterstialLoadFail(string msg)
        {
            Debug.Log("----------------------加载插页失败"+msg);
            Observable.Start(() => { }).Delay(TimeSpan.FromSeconds(5)).Subscribe(_ =>
            {
                Manager.RequestInterstial();
            });
        }

        /// <summary>
        /// Clears the flag and requests the next interstitial so it is ready for the following
        /// ShowInterstial.
        /// </summary>
        public void OnInterstialClose(string s)
        {
            Debug.Log("----------------------插页关闭了");
            Manager.IsInterstialReady = false;
            Manager.RequestInterstial();
        }

        public void OnVideoLoadReady(string s)
        {
            Debug.Log("----------------------视频准备好了");
            Manager.IsVideoReady = true;
        }

        public void OnVideoLoadFail(string msg)
        {
            Debug.Log("----------------------加载视频失败"+msg);
            Observable.Start(() => { }).Delay(TimeSpan.FromSeconds(5)).Subscribe(_ =>
            {
                Manager.RequestVideo();
            });
        }

        /// <summary>
        /// A failed show counts as used, so the flag drops and a fresh video is loaded.
        /// </summary>
        public void OnVideoShowFail(string msg)
        {
            Debug.Log("----------------------展示视频失败"+msg);
            Manager.IsVideoReady = false;
            Manager.LoadVideo();
        }
        public void OnVideoClose(string s)
        {
            Manager.IsVideoReady = false;
            Debug.Log("----------------------视频关闭");
            Manager.LoadVideo();
        }
        
        /// <summary>
        /// The flag is cleared before the reward runs, so a ShowVideo made from inside the reward
        /// requests a video rather than showing one.
        /// </summary>
        public void OnVideoComplete(string s)
        {
            Manager.IsVideoReady = false;
            Debug.Log("----------------------视频展示完成后关闭");
            Manager.OnReward();
            Manager.LoadVideo();
        }

        public void OnExitCallback(string s)
        {
            Application.Quit();
        }
    }

    [Serializable]
    public class Settings
    {
        public string AppId;
        public string AdsAppId;
        public string BannerId;
        public string InterstialId;
        public string VideoId;
        public string SplashId;
        /// <summary>
        /// The inspector limits this to 15 to 120, and the value goes unchanged to RequestBanner.
        /// </summary>
        [Header("Banner刷新时间")]
        [Range(15,120)]
        public int BannerRefreshTime;
        [Header("Banner宽度")]
        public int BannerWidth;
        [Header("Banner高度")]
        public int BannerHeight;
        /// <summary>
        /// Passed unchanged as the last RequestBanner argument. The header gives 81 for bottom
        /// alignment.
        /// </summary>
        [Header("Banner对齐方式,对齐下部为81")]
        public int Gravity;
    }
}
