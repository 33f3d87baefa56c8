/*
 * If allowed on enable, tweens startGo onto endGo's world position over time and calls onOpen when
 * the tween is killed or completes.
 */
using DG.Tweening;
using UnityEngine;

public class MoveSceneCamera : baseGuizi
{
    public Transform startGo;
    public Transform endGo;
    public float time;
    void OnEnable()
    {
        if (GetCanOp())
        {
            startGo.DOMove(endGo.position,time).OnKill(onOpen);
        }
    }

}
