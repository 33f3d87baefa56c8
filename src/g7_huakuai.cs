/*
 * Runs a sliding-block puzzle. Tapping one of items highlights it through its first child, selects
 * it and shows the left and right arrows, which then nudge that block along one axis. A turntable
 * turns a quarter on each tap. Collision relays such as g7_trigger report contacts through
 * onTrigger and offTrigger, and the puzzle counts as solved when exactly four contacts are open at
 * once.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class g7_huakuai : baseGuizi
{
    public Transform[] items;
    public Transform left;
    public Transform right;
    public Transform zhuanPan;
    private int rotateNum = 0;

    private Transform nowSele;
    private Transform nowMove;
    private int checkCount=0;

    

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < items.Length; i++)
        {
            NewEventInterface.AddOnEvent(items[i], choose);
        }
        NewEventInterface.AddOnEvent(left, click, "onPress");
        NewEventInterface.AddOnEvent(right, click, "onPress");
        NewEventInterface.AddOnEvent(zhuanPan, rotate);
    }

    private void choose(Transform go)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].GetChild(0).gameObject.SetActive(false);
        }
        left.gameObject.SetActive(true);
        right.gameObject.SetActive(true);
        go.GetChild(0).gameObject.SetActive(true);
        nowSele = go;
    }

    private void rotate(Transform go)
    {
        if (rotateNum == 3)
        {
            rotateNum = 0;
        }
        else
        {
            rotateNum++;
        }
        // The target is an absolute angle, so taps one to three give -90, -180 and -270 degrees
        // and the fourth returns to 0, each over one second.
        zhuanPan.DOLocalRotate(new Vector3(0, 0, -90 * rotateNum), 1.0f);
    }

    private void click(Transform go)
    {
        nowMove = go;
        
        if (nowSele == null)
        {
            return;
        }

        if (go == left)
        {
            // Blocks named "1" and "2" slide horizontally; every other block slides vertically,
            // with left meaning down and right meaning up.
            if (nowSele.name.Equals("1") || nowSele.name.Equals("2"))
            {
                move(new Vector3(-1, 0, 0));
            }
            else
            {
                move(new Vector3(0, -1, 0));
            }
        }
        else
        {
            if (nowSele.name.Equals("1") || nowSele.name.Equals("2"))
            {
                move(new Vector3(1, 0, 0));
            }
            else
            {
                move(new Vector3(0, 1, 0));
            }
        }
    }

    private void move(Vector3 dire)
    {
        // Each call moves 100 units per second of frame time, so a 0.02 s frame shifts the block
        // by 2 units.
        nowSele.localPosition+= dire* Time.deltaTime * 100;
    }

    public void onTrigger(GameObject go)
    {
        checkCount += 1;
        check();
    }

    public void offTrigger(GameObject go)
    {
        checkCount -= 1;
    }

    private void check()
    {
        if (checkCount == 4)
        {
            OtherCheck();
        }
    }
}
