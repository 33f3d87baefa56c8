/*
 * At Start, increments the saved count qyzt_deadTime and calls showCJ with "deadOnceTime" when the
 * count reaches 1, or with "dead_5_Time" when it reaches 3.
 */
using UnityEngine;

public class deadTimeAdd : baseGuizi
{
    // Start is called before the first frame update
    void Start()
    {
        int deadTime = PlayerPrefs.GetInt("qyzt_deadTime", 0);
        deadTime++;
        PlayerPrefs.SetInt("qyzt_deadTime", deadTime);
        // Exact equality means each call happens only on the run where the count hits that value;
        // later counts call neither.
        if (deadTime == 1)
        {
            GameManager.GetInstance().showCJ("deadOnceTime");
        }
        else if(deadTime==3)
        {
            GameManager.GetInstance().showCJ("dead_5_Time");
        }
    }

    void OnEnable()
    {
        base.OnEnable();
    }

    private void Awake()
    {
        base.Awake();
    }
}
