using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class showTipPanel_new : MonoBehaviour {


    private Transform talk;
    private Image talkImage;
    private Text talkText;
    private int talkID;

    private OverCallback callB;

    public static showTipPanel_new instance;
    private string talkinfo;

    private int timeID;

    private Tweener overTween;

    void Awake()
    {
        init();

    }


    private void init()
    {

        if (instance)
        {
            return;
        }
        instance = this;


        talk = transform.Find("info");
        talkImage = transform.Find("info").gameObject.GetComponent<Image>();
        talkText = transform.Find("info/Text").gameObject.GetComponent<Text>();

    }

    public void showTalk(int talkID,float showTime,OverCallback cb = null)
    {
        if (this.talkID == talkID)
        {
            return;
        }
        // A nonzero timeID means an earlier tip is still pending. Its timer is cancelled and its
        // callback runs now, so it is not lost when cb replaces it.
        if (timeID != 0){
            timerManager.GetInstance().cancelTimer(timeID);
            timeID = 0 ;
            if (callB != null){
                callB();
            }
        }
        callB = cb;

        init();

        this.talkID = talkID;

        talkinfo = GameTIshi.getInfo(talkID);

        talkText.text = talkinfo;

        // An earlier tip's fade-out would hide this one when it ends, so it is stopped; its kill
        // handler then leaves this tip be.
        if (overTween != null){
            overTween.Kill();
        }
        talkImage.DOFade(1, 0f);
            
        talkImage.DOFade(1, 0.5f);

        // The timer ID is kept so that a newer tip can cancel this one.
        timeID = timerManager.GetInstance().addTimer(showTime, over);

    }

    private void over(int id, object obj)
    {
        // After the 1 s fade-out, timeID is cleared and the panel destroyed before the callback
        // runs, unless a newer tip has replaced this one meanwhile.
        overTween = talkImage.DOFade(0, 1f).OnKill(() =>
        {
            if (timeID != id){
                return;
            }
            timeID = 0;
            DestroyImmediate(this.gameObject);

            if (callB != null){
                callB();
            }
        });
    }


    /// <summary>
    /// Called when a tip ends, or when a different tip replaces it.
    /// </summary>
    public delegate void OverCallback();
}
