/*
 * On each enable, runs onOpen if GetCanOp allows; otherwise deactivates its own object.
 */
using UnityEngine;

public class checkBoolsOpen : baseGuizi
{

    void Start()
    {

    }


    void OnEnable()
    {
        base.OnEnable();
        if (GetCanOp())
        {
            onOpen();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        base.Awake();
    }
}
