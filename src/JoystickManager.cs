/*
 * Moves and animates the object it sits on using a Joystick found in the UI. Start finds the
 * joystick, then calls OnEnable itself: Unity runs OnEnable before Start, while isInit is still
 * false, so this call is what first subscribes the move, touch-up and jump handlers. OnDisable
 * hides the joystick and removes the same three handlers.
 */
using System;
using UnityEngine;

public class JoystickManager : MonoBehaviour
{
    public Joystick joystick;
    public float moveSpeed = 10;  //移动速度
    public float speed = 1;
    private bool isInit = false;
    private Animator playerAni;
    public bool inJump;
    private float jumpStart;

    void Start()
    {
        joystick = GameObject.Find("Canvas_ui/Root/joy").GetComponent<Joystick>();
        isInit = true;
        OnEnable();
        playerAni = transform.GetComponent<Animator>();
        //角色动画类型
        playerAni.SetInteger("type", 1);
        playerAni.SetTrigger("idle");
    }
    private void OnEnable()
    {
        if (!isInit) return;
        joystick.OnTouchMove += OnJoystickMove;
        joystick.showOP = true;
        joystick.OnTouchUp += MoveOver;
        joystick.OnJump += jump;
    }
    private void jump()
    {
        transform.Translate(new Vector3(0, 1, 0));
    }

    void OnJoystickMove(Vector3 vect)
    {
        // Only the x input is scaled by 0.3 times speed, and z is used as given; for example
        // vect.x 2 with speed 1 moves 0.6 units.
        transform.Translate(new Vector3(vect.x * 0.3f * speed, 0, vect.z));
        changeState("run");
        // An x of exactly zero takes the else branch and faces the object left.
        if (vect.x > 0)
        {
            transform.localScale = new Vector3(1, 1, 0);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 0);
        }
    }

    void OnDisable()
    {
        joystick.showOP = false;
        joystick.AllHeid();
        joystick.OnTouchMove -= OnJoystickMove;
        joystick.OnTouchUp -= MoveOver;
        joystick.OnJump -= jump;

    }



    void MoveOver()
    {
        changeState("idle");

    }

    private void changeState(string name)
    {
        try
        {
            // The trigger fires only when the current clip's name lacks the state name; an empty
            // clip list throws and is ignored.
            if (!playerAni.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains(name))
            {
                playerAni.SetTrigger(name);
            }
        }
        catch
        {

        }
    }

}
