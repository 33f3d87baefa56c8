/*
 * Shows tip tipID through GameManager on enable and calls onOpen at once when showTime is 0;
 * otherwise it calls onOpen after showTime seconds and ignores any exception it throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class showTip : baseGuizi
{
    public int tipID;
    /// <summary>
    /// 0的时候不停的弹
    /// </summary>
    public float showTime;
    protected override void OnEnable()
    {
        if (showTime == 0)
        {
            showTipinfo();
            return;
        }
        GameManager.GetInstance().showTip(tipID);
        timerManager.GetInstance().addTimer(showTime, (int id, object obj) =>
        {
            try
            {
                onOpen();
            }
            catch { }
        });
    }

    void showTipinfo()
    {
        GameManager.GetInstance().showTip(tipID);
        onOpen();
    }
}
