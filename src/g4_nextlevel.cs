/*
 * Tapping this object passes the level after GameManager.cur_level to GameManager.passLevel.
 */
using UnityEngine;

public class g4_nextlevel : baseGuizi {
    void Start()
    {
        NewEventInterface.AddOnEvent(transform, click);
    }

    void click(Transform tr)
    {
        GameManager.passLevel(GameManager.cur_level+1);
    }
}
