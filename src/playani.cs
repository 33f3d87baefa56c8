/*
 * On enable, starts a timer of time seconds, may play music/voideName and may hide the return
 * button; when that timer fires, OtherCheck runs if GetCanOp allows, and the button is shown
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//[多个物体事件][动画播放]雷神图
public class playani : baseGuizi
{
    public float time;

    public bool hasVoide;
    public string voideName;
    int timeID;
    public bool playingHeidReturnBtn;
    private void OnEnable()
    {
        base.OnEnable();
        // A pending timer blocks a restart, so re-enabling neither resets the delay nor replays
        // the sound.
        if (timeID != 0)
            return;
        timeID = addTimer(time);
        if (hasVoide)
        {
            audioManager.GetInstance().PlaySoundEffect("music/" + voideName);
        }
        if (playingHeidReturnBtn)
        {
           heidRetuenBtn();
        }
    }
    public override void onTimer(int timerHandle, int userData)
    {
        if (timerHandle == timeID)
        {
            // Cleared so the next enable can start a new timer.
            timeID = 0;
            if(GetCanOp())
                OtherCheck();
            if (playingHeidReturnBtn)
            {
                showRetuenBtn();
            }
        }
    }
    void OnDestroy()
    {
    }
}
