/*
 * On each mouse press while no UI panel is shown, checks the press against touchArea in normalized
 * screen coordinates. Inside the area, an unlocked joystick moves its first child under the press
 * and stores the press as touchOrigin. A locked one leaves the child in place and uses the child's
 * world position as touchOrigin.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 虚拟摇杆控制
/// </summary>
public class showJoy : MonoBehaviour
{
    public Rect touchArea = new Rect(0f, 0f, 1f, 1f);
    private bool isOnArea = false; //是否在激活区域
    private bool isDragged = false; //是否在拖动
    private Vector3 touchOrigin; //触摸起始位置
    public bool locked = false; //固定位置
    private Transform child;



    void Start()
    {
        child = transform.GetChild(0);
    }

    void Update()
    {
        if (PanelManager.isUiShow) return;

        if (Input.GetMouseButtonDown(0))
        {
            //按下的时候调用
            TouchDown();
        }
        Input.GetMouseButtonUp(0);
    }

    void TouchDown()
    {
        Vector3 screenPos = Input.mousePosition;
        // Dividing by the screen size gives values from 0 to 1, matching touchArea's default
        // full-screen rectangle.
        Vector2 tPos = new Vector2(screenPos.x / Screen.width, screenPos.y / Screen.height); //触摸点
        isOnArea = touchArea.Contains(tPos); //触摸点是否在激活区域内
        if (!isOnArea) return;
        if (!locked)
        {
            touchOrigin = screenPos;
            // Maps 0 to 1 onto a 1136 by 640 layout centred on zero; for example tPos.x 0.75 gives
            // 852 minus 568, which is 284.
            float x = tPos.x * 1136 - 568;
            float y = tPos.y * 640 - 320;
            child.localPosition = new Vector3(x, y, 0);
        }
        else
        {
            touchOrigin = child.transform.position; 
        }
    }
}
