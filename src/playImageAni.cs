/*
 * Plays the sprites in images as frames on this object's Image, spread evenly over showTime, and
 * calls onOpen once the last frame's time has run out. Each enable cancels a pending chain and
 * restarts at the first frame; at least one sprite is needed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playImageAni : baseGuizi
{
    public List<Sprite> images=new List<Sprite>();
    Image myImage;//这个物体身上image
    int index;//第几张
    public float showTime;//整个动画多久
    float oneShow;//一张多久
    int timerID;
    void OnEnable()
    {
        base.OnEnable();
        if(timerID!=0)
            timerManager.GetInstance().cancelTimer(timerID); 
        index = 0;
        // Example: showTime 2 with 4 sprites gives 0.5 s per frame.
        oneShow = showTime / images.Count;
        showImage();
    }
    void showImage()
    {
        myImage =transform.GetComponent<Image>();
        myImage.sprite = images[index];
        myImage.SetNativeSize();

        timerID=timerManager.GetInstance().addTimer(oneShow, (iid, userData) =>
        {
            index++;
            if (index == images.Count)
            {
               onOpen();
                return;
            }

            showImage();
        })
                ;
    }
}
