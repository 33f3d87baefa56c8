/*
 * On each enable, shows the assigned Image and/or SpriteRenderer and snaps its alpha to startValue
 * with a zero-length fade. It then fades to EndValue over time and calls onOpen when that fade
 * ends; with both assigned, onOpen is called once per fade.
 */
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using Object = UnityEngine.Object;

public class colorChange : baseGuizi
{

    public Image changeImage;
    public SpriteRenderer spr;
    public float time;
    public float startValue;
    public float EndValue;
    void OnEnable()
    {
        base.OnEnable();
        if (changeImage != null)
        {
            changeImage.transform.gameObject.SetActive(true);
            changeImage.DOFade(startValue, 0);
            changeImage.DOFade(EndValue, time).OnKill(() =>
            {
                onOpen();
            });
        }
        if (spr != null)
        {
            spr.transform.gameObject.SetActive(true);
            spr.DOFade(startValue, 0);
            spr.DOFade(EndValue, time).OnKill(() =>
            {
                onOpen();
            });
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
