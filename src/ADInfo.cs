/*
 * Holds the ad network identifiers for Unity Ads, TT and Google ads in one ScriptableObject asset
 * that is edited in the inspector, with the Android and iOS values kept side by side. Instance
 * loads the asset named ADInfo from a Resources folder once and caches it, and callers read
 * identifiers through the getters. Each getter returns the Android field whatever the platform.
 * The iOS fields stay in the asset, and only Unity_Ad_GameId_IOS is public, so it can be read
 * directly.
 */
using LitJson;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class ADInfo : ScriptableObject
{
    /// <summary>
    /// Cached asset. It stays null until Instance first finds the asset, so a missing asset is
    /// looked up again on every read.
    /// </summary>
    private static ADInfo instance;
    
    /// <summary>
    /// Both Unity Ads game ids are public fields, so code can reach the iOS value directly while
    /// the Unity_Ad_GameId getter gives the Android one.
    /// </summary>
    [SerializeField]
    public string Unity_Ad_GameId_Android;

    [SerializeField]
    public string Unity_Ad_GameId_IOS;
    
    
    /// <summary>
    /// Space only adds a gap in the inspector between the groups and has no effect at runtime.
    /// </summary>
    [Space(10)]
    [SerializeField]
    private string TT_AppName_Android;
    
    [SerializeField]
    private string TT_AdId_Android;
    
    [SerializeField]
    private string TT_BannerCodeID_Android;
    [SerializeField]
    private string TT_CubeCodeID_Android;

    [SerializeField]
    private string TT_InterteristalCodeID_Android;
    
    [SerializeField]
    private string TT_FullScreenVideoCodeID_Android;
    
    [SerializeField]
    private string TT_RewardVideoCodeID_Android;
    
    [Space(10)]
    [SerializeField]
    private string TT_AppName_IOS;
    
    [SerializeField]
    private string TT_AdId_IOS;
    
    [SerializeField]
    private string TT_BannerCodeID_IOS;
    
    [SerializeField]
    private string TT_CubeCodeID_IOS;

    [SerializeField]
    private string TT_InterteristalCodeID_IOS;
    
    [SerializeField]
    private string TT_FullScreenVideoCodeID_IOS;
    
    [SerializeField]
    private string TT_RewardVideoCodeID_IOS;
    
    [Space(20)]
    [SerializeField]
    private string GoogleAD_appId_Android;
    
    [SerializeField]
    private string GoogleAD_adUnitId_Banner_Android;
    
    [SerializeField]
    private string GoogleAD_adUnitId_Interstitial_Android;
    

    [SerializeField]
    private string GoogleAD_adUnitId_RewardVideo_Android;
    
    [Space(10)]
    [SerializeField]
    private string GoogleAD_appId_IOS;
    
    [SerializeField]
    private string GoogleAD_adUnitId_Banner_IOS;
    
    [SerializeField]
    private string GoogleAD_adUnitId_Interstitial_IOS;
    
    [SerializeField]
    private string GoogleAD_adUnitId_RewardVideo_IOS;

    public static ADInfo Instance
    {
        get
        {
            if (instance == null)
            {
                // Resources.Load returns null when no ADInfo asset exists under a Resources
                // folder, and Instance then returns null.
                instance = Resources.Load<ADInfo>("ADInfo");
            }

            return instance;
        }
    }

    /// <summary>
    /// Like every getter below, this ignores the platform and returns the Android value.
    /// </summary>
    public string TT_AppName
    {
        get
        {
            return TT_AppName_Android;
        }
    }

    public string TT_AdId
    {
        get
        {
            return TT_AdId_Android;
        }
    }

    public string TT_BannerCodeID
    {
        get
        {
            return TT_BannerCodeID_Android;
        }
    }
    
    public string TT_CubeCodeID
    {
        get
        {
            return TT_CubeCodeID_Android;
        }
    }

    public string TT_InterteristalCodeID
    {
        get
        {
            return TT_InterteristalCodeID_Android;
        }
    }

    public string TT_FullScreenVideoCodeID
    {
        get
        {
            return TT_FullScreenVideoCodeID_Android;
        }
    }

    public string TT_RewardVideoCodeID
    {
        get
        {
            return TT_RewardVideoCodeID_Android;
        }
    }

    public string GoogleAD_appId
    {
        get
        {
            return GoogleAD_appId_Android;
        }
    }

    public string GoogleAD_adUnitId_Banner
    {
        get
        {
            return GoogleAD_adUnitId_Banner_Android;
        }
    }

    public string GoogleAD_adUnitId_Interstitial
    {
        get
        {
            return GoogleAD_adUnitId_Interstitial_Android;
        }
    }

    public string GoogleAD_adUnitId_RewardVideo
    {
        get
        {
            return GoogleAD_adUnitId_RewardVideo_Android;
        }
    }
    public string Unity_Ad_GameId
    {
        get { return Unity_Ad_GameId_Android; }
    }
}
