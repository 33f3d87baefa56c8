/*
 * Runs a rotation puzzle in which each button in btn turns by 每次旋转的角度 degrees per click. Its step
 * count is kept in star at the same index. When every star entry equals ans, success calls onOpen
 * if GetCanOp allows and sets isOver, which ignores further clicks.
 */
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;

public class pic_ro_s11_9 : baseGuizi
{
    public int btnCount;
    public List<Transform> btn;
    public List<int> star;
    public List<int> ans;
    private bool isOver;
    public float 每次旋转的角度;

    void Start()
    {
        for (int i = 0; i < btn.Count; i++)
        {
            NewEventInterface.AddOnEvent(btn[i], Click);
        }
        init();
    }

    void init()
    {
        for (int i = 0; i < btn.Count; i++)
        {
            // Applies the starting step counts from star, so star and btn must line up by index.
            btn[i].transform.localRotation = Quaternion.Euler(0, 0, star[i] * 每次旋转的角度);
        }
    }

    public void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < btn.Count; i++)
        {
            if (tr == btn[i])
            {
                star[i]++;
                // The step count wraps to 0 at a full turn. For example, with 90 degrees per step,
                // the fourth click gives 360 and resets to 0. A negative step angle is caught by
                // the second bound.
                if (star[i] * 每次旋转的角度 >= 360 | star[i] * 每次旋转的角度 <= -360)
                {
                    star[i] = 0;
                }
                tr.DOLocalRotate(new Vector3(0, 0, star[i] * 每次旋转的角度), 0.2f);
                break;
            }
        }
        check();
    }

    /// <summary>
    /// star and ans are compared element by element; the first mismatch ends the check.
    /// </summary>
    void check()
    {
        for (int i = 0; i < star.Count; i++)
        {
            if (star[i] != ans[i])
            {
                return;
            }
        }
        success();
    }

    void success()
    {
        if (GetCanOp())
        {
            onOpen();
            isOver = true;
        }
    }

    void Update()
    {
    }
}
