/*
 * On enable, hides this object if a stored put-item flag is set; otherwise it calls onOpen when
 * GetCanOp allows, and hides itself when it doesn't.
 */
using UnityEngine;

public class OverScene1 : baseGuizi
{
    void OnEnable()
    {
        base.OnEnable();
        if (SQLManager.GetInstance().GetPutItemState("s1_zz1s1_guizi7_7", 2, 1) == true)
        {
            gameObject.SetActive(false);
        }
        else if (GetCanOp())
        {
            onOpen();
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
}
