/*
 * Each enable schedules a callback after time seconds that calls OtherCheck with no GetCanOp test;
 * no handle is kept, so every enable adds another call.
 */
using UnityEngine;
using DG.Tweening;
//[多个物体事件][动画播放]弯月图
public class playani_awake : baseGuizi
{
    public float time;

    public bool hasVoide;
    public string voideName;
    private void OnEnable()
    {
        timerManager.GetInstance().addTimer(time, callbc);

        if (hasVoide)
        {
            audioManager.GetInstance().PlaySoundEffect("music/" + voideName);
        }
    }
    void callbc(int id, object obj)
    {
        OtherCheck();
    }
    void Update()
    {
    }
}
