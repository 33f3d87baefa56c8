/*
 * Runs a callback on a Task schedule: the first call comes start seconds after construction,
 * measured with Time.time, then every interval seconds, or just once when interval is not
 * positive.
 */
using System;
using UnityEngine;

public class Timer : Task
{
    public delegate void TimerCallback(int timerID, object userData);

    private float _start;

    private float _interval;

    private TimerCallback _callback;

    private object _userdata;

    private float _next;

    public Timer(float start, float interval, TimerCallback function, object userdata)
    {
        _start = start;
        _interval = interval;
        _callback = function;
        _userdata = userdata;
        _next = Time.time + _start;
    }

    protected override void onUpdate()
    {
        if (_next > Time.time)
        {
            return;
        }
        try
        {
            _callback(id, _userdata);
            if (_interval > 0f)
            {
                // Advancing from the previous due time, not from the current time, keeps the
                // schedule from drifting.
                _next += _interval;
            }
            else
            {
                stop();
            }
        }
        catch (Exception e)
        {
            // A callback that throws is logged and the timer is stopped, so it is not retried
            // every frame.
            Debug.LogException(e);
            stop();
        }
    }
}
