/*
 * On Start, tweens Content's local X to targetPos over 2 seconds and calls onOpen when that tween
 * is killed.
 */
using UnityEngine;
using DG.Tweening;

public class moveSceneContent : baseGuizi
{
    public RectTransform Content;
    public float targetPos;

    void Start()
    {
        Content.DOLocalMoveX(targetPos, 2).OnKill(
            () =>
            {
                onOpen();
            }
        );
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
