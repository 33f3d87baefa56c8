/*
 * Shows a tip text, looked up by ID through GameTIshi, on a singleton panel that fades in over
 * half a second, waits two seconds on a timer, then fades out and destroys its object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class showTipPanel : MonoBehaviour
{

    private Transform talk;
    private Image talkImage;
    private Text talkText;
    private int talkID;

    public static showTipPanel instance;
    private string talkinfo;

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

    public void showTalk(int talkID)
    {
        // Repeating the current ID does nothing; talkID starts at 0, so an ID of 0 is ignored
        // until another has shown.
        if (this.talkID == talkID)
        {
            return;
        }

        init();

        this.talkID = talkID;

        talkinfo = GameTIshi.getInfo(talkID);

        talkText.text = talkinfo;

        talkImage.DOFade(1, 0.5f);

        timerManager.GetInstance().addTimer(2f, over);

    }

    private void over(int id, object obj)
    {
        talkImage.DOFade(0, 0.5f).OnKill(() =>
        {
            DestroyObject(this.gameObject);
        });
    }



}
