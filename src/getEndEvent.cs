/*
 * Adds nothing of its own; OnEnable and Awake only call the base class.
 */
using UnityEngine;

public class getEndEvent : baseGuizi
{
    void Start()
    {
        
    }
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void Awake()
    {
        base.Awake();
    }
    
}
