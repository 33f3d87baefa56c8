/*
 * Reward panel that offers a video ad, a rating page and the store. A counter saved under
 * "cur_lookTimes" counts finished videos. Every second one grants one tip and resets the counter
 * to zero, and the panel closes after each view. Start raises PanelManager.isUiShow and subscribes
 * to gold changes, and OnDestroy undoes both, so the two must stay paired. The remaining methods
 * return localized messages chosen by the system language.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class adShowPanel : MonoBehaviour
{
    public Text myGold;
    public Text timesText;
    public Transform lookVedioBtn;
    public Transform pjBtn;
    public Transform storeBtn, close;
    bool timeOver3=false;
    bool btn2Click=false;
    int cur_lookTimes;
    public static adShowPanel instance;
    // Use this for initialization
    void Start()
    {
        // This flag is cleared again in OnDestroy.
        PanelManager.isUiShow = true;
        cur_lookTimes = PlayerPrefs.GetInt("cur_lookTimes", 0);
        adShowPanel.instance = this;
        NewEventInterface.AddOnEvent(lookVedioBtn, Click);
        NewEventInterface.AddOnEvent(pjBtn, Click);
        NewEventInterface.AddOnEvent(storeBtn, Click);
        NewEventInterface.AddOnEvent(close, Click);
        // Unsubscribed in OnDestroy so the gold event does not call into a destroyed Text.
        GameManager.GetInstance().AddEvent_gold(upDataGoldShow);
        upDataGoldShow();
        // Shows how many views are left before the reward: 2 with a count of 0, and 1 with a count
        // of 1.
        timesText.text = otherInfo.getInfo(337)+ (2 - cur_lookTimes) + otherInfo.getInfo(338);
    }
    public void upDataGoldShow()
    {
        myGold.text = GameManager.GetInstance().getGoldCount() + "";
    }
    private void OnDestroy()
    {
        PanelManager.isUiShow = false;
        GameManager.GetInstance().DeleEvent_gold(upDataGoldShow);
    }
    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == lookVedioBtn)
        {
           
            // The callback runs only when the SDK reports the video done. For example, a saved
            // count of 1 becomes 2, one tip is granted, a message is shown and 0 is saved, while a
            // count of 0 just saves 1.
            VivoSdkManager.Instance.ShowVideo(()=> {
                cur_lookTimes += 1;
                if (cur_lookTimes == 2)
                {
                    GameManager.GetInstance().ChangeTipsCount(1);
                    int count = PlayerPrefs.GetInt("getRewardCount", 0);
                   
                    GameManager.GetInstance().showMessage(otherInfo.getInfo(26),otherInfo.getInfo(336), null);
                    cur_lookTimes = 0;
                }
                PlayerPrefs.SetInt("cur_lookTimes", cur_lookTimes);
                closePanel();
            }, true);

        }
        else if (tr == pjBtn)
        {
            // Unlike the other buttons, this one leaves the panel open.
            GameManager.GetInstance().goPJPanel();
        }
        else if (tr == storeBtn)
        {
            GameManager.GetInstance().showStore();
            closePanel();
        }
        else if (tr == close)
        {
            closePanel();
        }
    }
    void addGoldByLook(int numb)
    {
        GameManager.GetInstance().setGoldCount(numb);
    }
    void closePanel()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Does nothing when no rewardedVideo placement is ready. The result comes back through
    /// HandleShowResult.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Mirrors the video callback above but uses setTipCount and also reports the view to
            // lookVedioAD. Skipped and Failed only log, so the counter advances only on a finished
            // ad.
            case ShowResult.Finished:
                GameManager.GetInstance().lookVedioAD();
                cur_lookTimes += 1;
                if (cur_lookTimes == 2)
                {
                    GameManager.GetInstance().setTipCount(1);
                    cur_lookTimes = 0;
                }
                PlayerPrefs.SetInt("cur_lookTimes", cur_lookTimes);
                closePanel();
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    void Update()
    {

    }
    /// <summary>
    /// Simplified and generic Chinese share one string, and any language not listed falls back to
    /// English.
    /// </summary>
    public string ADNotReady()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                return "广告尚未准备好，请稍等片刻，然后再试一次";
            case SystemLanguage.ChineseTraditional:
                return "廣告尚未準備好，請稍等片刻，然後再試一次";
            case SystemLanguage.German:
                return "Werbung ist nicht fertig, bitte versuche es erneut";
            case SystemLanguage.Korean:
                return "광고 준비가되지 않았습니다. 다시 시도하십시오.";
            case SystemLanguage.French:
                return "La publicité n'est pas prête, réessayez";
            case SystemLanguage.Japanese:
                return "広告が準備されていません。もう一度お試しください";
            default:
                return "Advertisement is not ready,please wait for a while and then try again.";
        }
    }
    public string TimesOut()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                return "观看视频广告的次数已经用完了。";
            case SystemLanguage.ChineseTraditional:
                return "觀看視頻廣告的次數已經用完了。";
            case SystemLanguage.German:
                return "Die Anzahl der Beobachtungsvideos AD wurde ausgelaufen.";
            case SystemLanguage.Korean:
                return "동영상 시청 횟수가 다되었습니다.";
            case SystemLanguage.French:
                return "Le nombre de fois de regarder la vidéo AD a été épuisé.";
            case SystemLanguage.Japanese:
                return "ビデオADの視聴回数がなくなった。";
            default:
                return "The number of times of watching video AD has been run out.";
        }
    }

	/// <summary>
	/// Only Chinese and Japanese get their own text here, and every other language gets English.
	/// </summary>
	public string VideoText1()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                return "观看视频";
            case SystemLanguage.Japanese:
                return "ビデオを見る";
            default:
                return "Watch Video";
        }
    }
	public  string VideoText2()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                return "观看视频并下载";
            case SystemLanguage.Japanese:
                return "ビデオを見てダウンロードして";
            default:
                return "Watch the video and download";
        }
    }
}
