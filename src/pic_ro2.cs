using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Rotation puzzle: btn[0] turns rotateOBJ forward and btn[1] turns it back by 每次旋转的角度 per click,
/// with a 0.2 s tween. The star list counts clicks: star[0] for btn[0] before btn[1] has been used,
/// star[1] for btn[1], and star[2] for btn[0] afterwards, each wrapping to 0 on a full turn. When
/// every star entry equals ans, success hides the object and calls onOpen if GetCanOp allows.
/// </summary>
public class pic_ro2 : baseGuizi
{
    public int btnCount;
    public List<Transform> btn;
    public List<int> star;
    public List<int> ans;
    bool isOver;
    public float 每次旋转的角度;
    public Transform rotateOBJ;
    float rotateZ;
    bool btn1Clicked = false;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < btn.Count; i++)
        {
            NewEventInterface.AddOnEvent(btn[i], Click);
        }
    }

    private void OnEnable()
    {
        btn1Clicked = false;
        rotateOBJ.rotation = Quaternion.Euler(new Vector3(0, 0, -84.33f));
        // OnEnable resets the angle and three counters but not isOver.
        star[0] = 0;
        star[1] = 0;
        star[2] = 0;
    }

    void init()
    {
        for (int i = 0; i < btn.Count; i++)
        {
            btn[i].transform.localRotation = Quaternion.Euler(0, 0, star[i] * 每次旋转的角度);
        }
    }

    public void Click(Transform tr)
    {
        if (isOver)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // An unfinished turn is first completed, so each click adds one whole step to the angle.
        rotateOBJ.DOKill(true);
        // eulerAngles.z comes back in 0 to 360, so the start angle -84.33 reads as 275.67 and a 30
        // step targets 305.67.
        rotateZ = rotateOBJ.eulerAngles.z;
        if (tr == btn[0])
        {
            if (btn1Clicked)
            {
                star[2]++;
                // With a 90 step the fourth click reaches 360 and resets to 0; a negative step
                // wraps at -360 the same way.
                if (star[2] * 每次旋转的角度 >= 360 || star[2] * 每次旋转的角度 <= -360)
                {
                    star[2] = 0;
                }
                rotateOBJ.DOLocalRotate(new Vector3(0, 0, rotateZ + 每次旋转的角度), 0.2f, RotateMode.Fast);
            }
            else
            {
                star[0]++;
                if (star[0] * 每次旋转的角度 >= 360 || star[0] * 每次旋转的角度 <= -360)
                {
                    star[0] = 0;
                }
                rotateOBJ.DOLocalRotate(new Vector3(0, 0, rotateZ + 每次旋转的角度), 0.2f, RotateMode.Fast);

            }
        }

        if (tr == btn[1])
        {
            star[1]++;
            if (star[1] * -每次旋转的角度 >= 360 || star[1] * -每次旋转的角度 <= -360)
            {
                star[1] = 0;
            }
            rotateOBJ.DOLocalRotate(new Vector3(0, 0, rotateZ - 每次旋转的角度), 0.2f, RotateMode.Fast);
            btn1Clicked = true;
        }

        

        check();
    }

    void check()
    {
        // ans needs at least star.Count entries.
        for (int i = 0; i < star.Count; i++)
        {
            if (star[i]!=ans[i])
            {
                return;
            }
        }
        print("success");
        success();

    }

    void success()
    {
        if (GetCanOp())
        {
            transform.localScale = Vector3.zero;
            onOpen();
            isOver = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
