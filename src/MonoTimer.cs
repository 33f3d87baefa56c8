/*
 * Runs per-frame countdown timers from one MonoBehaviour. addTimer wraps a callback in a
 * MonoTimer_Timer and stores it under a rising id. Each frame, Update advances every stored timer
 * by Time.deltaTime. A timer fires once after initialOffset seconds and, when repeatOffset is
 * nonzero, again every repeatOffset seconds. One-shot timers hand their id back so Update can drop
 * them, and a pause flag is checked before any time builds up.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonoTimer_Timer
{
    public int timerID;

    public int userArg;

    public float initialOffset;

    public float repeatOffset;

    private float cur_initialOffset;

    private float cur_repeatOffset;

    private bool call_init;

    private MonoTimer.callBC1 cb;

    private object[] args;

    private bool isPuse;

    public MonoTimer_Timer(int id, MonoTimer.callBC1 _cb, float initialOffset, float repeatOffset = 0f, params object[] _args)
    {
        isPuse = false;
        timerID = id;
        cb = _cb;
        this.initialOffset = initialOffset;
        this.repeatOffset = repeatOffset;
        args = _args;
    }

    public void Puse()
    {
        isPuse = true;
    }
    public void reStart()
    {
        isPuse = false;
    }

    /// <summary>
    /// Returns 0 while running or paused. It returns the timer's id only when a one-shot timer is
    /// updated after it has already fired, so removal happens on the frame after the callback.
    /// Example: with initialOffset 1 and repeatOffset 0, the callback fires once elapsed time
    /// reaches 1, and the id comes back on the next frame.
    /// </summary>
    public int upData()
    {

        if (isPuse)
        {
            return 0;
        }
        if (!call_init)
        {
            cur_initialOffset += Time.deltaTime;
            if (cur_initialOffset >= initialOffset)
            {
                if (cb != null)
                {
                    cb(timerID, args);
                }
                call_init = true;
            }
        }
        else
        {
            if (repeatOffset == 0f)
            {
                return timerID;
            }
            cur_repeatOffset += Time.deltaTime;
            if (cur_repeatOffset >= repeatOffset)
            {
                if (cb != null)
                {
                    cb(timerID, args);
                }
                // Resetting to zero drops any overshoot, so each repeat cycle can run up to one
                // frame longer than repeatOffset.
                cur_repeatOffset = 0f;
            }
        }
        return 0;
    }
}
public class MonoTimer : MonoBehaviour
{
    public delegate void callBC1(int timerID, params object[] args);

    private Dictionary<int, MonoTimer_Timer> timer = new Dictionary<int, MonoTimer_Timer>();

    private List<int> deleTimerID = new List<int>();

    private int curTimeID;

    private float time;

    public int addTimer(float initialOffset, callBC1 _cb, float repeatOffset = 0f, params object[] args)
    {
        // Pre-incrementing makes the first id 1, which keeps 0 free as upData's "not finished"
        // result.
        curTimeID++;
        timer.Add(curTimeID, new MonoTimer_Timer(curTimeID, _cb, initialOffset, repeatOffset, args));
        return curTimeID;
    }

    public virtual void onTimer(int timerHandle, int userData)
    {
    }

    public void delTimer(int id)
    {
        // Removal waits for the end of the frame, so it never runs while Update is enumerating the
        // dictionary.
        StartCoroutine(deleT(id));
    }

    private System.Collections.IEnumerator deleT(int id)
    {
        yield return new WaitForEndOfFrame();
        try
        {
            timer.Remove(id);
        }
        catch
        {
            print(id + "-该计时器不存在！");
        }
    }
    public void PuseTimer(int id)
    {
        timer[id]?.Puse();
    }
    public void RestartTimer(int id)
    {
        timer[id]?.reStart();
    }

    public void Update()
    {
        time += Time.deltaTime;
        if (timer.Count > 0)
        {
            deleTimerID.Clear();
            foreach (KeyValuePair<int, MonoTimer_Timer> keyValuePair in timer)
            {
                int finishedID = keyValuePair.Value.upData();
                if (finishedID != 0)
                {
                    deleTimerID.Add(finishedID);
                }
            }
            // Finished ids are removed after the foreach, because changing a Dictionary while
            // enumerating it throws.
            for (int i = 0; i < deleTimerID.Count; i++)
            {
                timer.Remove(deleTimerID[i]);
            }
        }
    }
}
