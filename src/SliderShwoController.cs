/*
 * Each time the object is enabled, its third child's image shows the next sprite from a shuffled
 * queue, which is reshuffled from the full array once every sprite has been shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public class SliderShwoController : MonoBehaviour
{
    public Sprite[] AdvertisementSprites;            //放置广告照片队列数组
    private Queue<Sprite> SpriteQueue;               //存储着洗牌了的广告照片队列
    System.Random rdm;
    void Awake()
    {
        rdm = new  System.Random();
        // Random sort keys shuffle the array; Awake fills the queue before the first OnEnable
        // reads it.
        SpriteQueue = new Queue<Sprite>(AdvertisementSprites.OrderBy(n => rdm.Next()));//随机洗牌队列
       
    }
 	void OnEnable () {
        //如果队列中没有广告照片了，那么重新随机
		if (SpriteQueue.Count==0) {
            SpriteQueue = new Queue<Sprite>(AdvertisementSprites.OrderBy(n => rdm.Next()));
        }
        //取出一个队列中的照片显示
        transform.GetChild(2).GetComponent<Image>().sprite = SpriteQueue.Dequeue();
        transform.GetChild(2).GetComponent<Image>().SetNativeSize();
	}
	

}
