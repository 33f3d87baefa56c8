/*
 * Dialogue trigger built on baseGuizi. On enable it shows a talk through GameManager.showTalk,
 * either at once, after aotoTalkTime via a timer, or when the "click" child is pressed. When the
 * talk ends, openGuizi opens the object if GetCanOp allows it. op1 then activates each follow-up
 * object, popping in closable ones, playing their open sound and saving their open state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class talkAction : baseGuizi
{
    Transform clickBtn;
    public int talkID;
    public bool startTalk;
    public string root;
    public bool isBtnClick;
    public bool isInit;
    public float aotoTalkTime;
    int timerId;
    public bool playingHeidReturnBtn;
    public override void op1()
    {
        for (int i = 0; i < 完成后要打开的物体列表.Length; i++)
        {
            GameObject temp = 完成后要打开的物体列表[i];
            if (temp != null)
            {
                string key = "";
                baseGuizi bg = temp.GetComponent<baseGuizi>();
                if (bg != null)
                {
                    if (bg.isCanClose || bg.closeBtnClose)
                    {
                        // Objects already at full scale are first snapped to zero so the pop-in
                        // starts from nothing. Each one also needs an Image, which is faded out
                        // and then back to 0.6 alpha after the 0.3s scale-up.
                        if (temp.transform.localScale.x == 1)
                            temp.transform.DOScale(0, 0);
                        temp.GetComponent<Image>().DOFade(0, 0);
                        temp.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnKill(() =>
                    {
                        temp.GetComponent<Image>().DOFade(0.6f, 0.2f);
                    });
                    }
					
                    key = bg.saveOpenInfoKey;
                    if (bg.playAudio)
                    {
                        // An empty openVoice falls back to the shared "music/guizi" sound.
                        if (bg.openVoice == "")
                            audioManager.GetInstance().PlaySoundEffect("music/guizi");
                        else
                            audioManager.GetInstance().PlaySoundEffect("music/" + bg.openVoice);
                    }
                }
                // key is set only for objects with a baseGuizi, so other objects are activated
                // without saving any state.
                if (key!="")
                {
                    int index = sceneInGame;
                    if (bg.isItemPanelShow)
                    {
                        // Objects shown in the item panel are saved under index 0 instead of the
                        // current scene.
                        index = 0;
                    }
                    SQLManager.GetInstance().ChangeOPState(key, LevelInGame, index, true);
                }
                temp.gameObject.SetActive(true);
            }
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        if (playingHeidReturnBtn)
        {
            heidRetuenBtn();
        }
        // Runs only once, so re-enabling does not register the click handler a second time.
        if (!isInit)
        {
            init();
        }
       
        if (startTalk)
        {
            if (aotoTalkTime == 0)
            {
                Click(clickBtn);
            }
            else
            {
                // timerId 0 means no timer is pending. Any earlier timer is cancelled so that only
                // one auto-talk fires.
                if(timerId!=0)
                {
                    delTimer(timerId);
                    timerId = 0;
                }
                timerId = addTimer(aotoTalkTime, 0, 0);
                // Hidden so the talk cannot also be started by hand while the timer runs.
                clickBtn.gameObject.SetActive(false);
            }
        }

    }
    void init()
    {
        clickBtn = transform.Find("click");
        if (isBtnClick)
        {
            if (clickBtn.GetComponent<Button>() == null)
            {
                clickBtn.gameObject.AddComponent<Button>();
            }
            // With isBtnClick, the child gets a Button if it lacks one and registers through the
            // button path. Otherwise the plain click handler is used.
            NewEventInterface.AddOnEvent(clickBtn, Click, "ButtononClick");
        }
        else
            NewEventInterface.AddOnEvent(clickBtn, Click);
        isInit = true;
    }
    public override void onTimer(int timerHandle, int userData)
    {
        // Ignores timers that belong to other handles.
        if(timerHandle== timerId)
        {
            Click(clickBtn);
           
        }
    }
    void Click(Transform tr)
    {
        if (tr == clickBtn)
        {

            if (root != "")
            {
                GameManager.GetInstance().showTalk(talkID, openGuizi, root);
            }
            else
            {

                // An empty root falls back to the default talk canvas path.
                GameManager.GetInstance().showTalk(talkID, openGuizi, "Canvas_talk/Root");
            }
            
        }
    }
    void openGuizi()
    {
        if (GetCanOp())
        {
            // Restores the return button that OnEnable hid when playingHeidReturnBtn is set.
            if (playingHeidReturnBtn)
            {
                showRetuenBtn();
            }
            print(saveOpenInfoKey + "--start");
            onOpen();
            print(saveOpenInfoKey + "--end");
        }

    }
}
