/*
 * In Start, finds a global object named sceneName through gameSceneManager and shakes its position
 * and rotation for time seconds; nothing runs when the shake ends.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class doudongScene : baseGuizi
{
    public string sceneName;
    public float time;
    public Vector2 pos;
    public Vector2 rot;

    // Use this for initialization
    void Start()
    {
        GameObject go = gameSceneManager.instance.FindGlobalOBJ(sceneName);
        // A missing object is skipped without a message.
        if (go!=null)
        {
            go.transform.DOShakePosition(time, pos, 10, 90, false, true);
            go.transform.DOShakeRotation(time, rot);
        }
        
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
