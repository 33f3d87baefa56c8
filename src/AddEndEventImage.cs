/*
 * At Start, registers eventName as an end-event key with the GameManager and only then calls the
 * inherited onOpen; Awake and OnEnable just forward to the base class.
 */
using UnityEngine;

public class AddEndEventImage : baseGuizi
{
    public string eventName;
    void Start()
    {
        GameManager.GetInstance().regestEndEventKey(eventName);
        onOpen();
    }

    void OnEnable()
    {
        base.OnEnable();
    }

    private void Awake()
    {
        base.Awake();
    }
}
