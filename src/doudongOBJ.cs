/*
 * In Start, shakes go's position and rotation for time seconds with strengths pos and rot, and
 * runs onOpen when the rotation shake ends; Awake and OnEnable only call the base.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class doudongOBJ : baseGuizi
{
    public GameObject go;
    public float time;
    public Vector2 pos;
    public Vector2 rot;

    // Use this for initialization
    void Start()
    {
        go.transform.DOShakePosition(time, pos, 10, 90, false, true);
        go.transform.DOShakeRotation(time, rot).OnKill(() =>
        {
            onOpen();
        });
    }
    void OnEnable()
    {
        base.OnEnable();
    }

    void Awake()
    {
        base.Awake();
    }

   
   
}
