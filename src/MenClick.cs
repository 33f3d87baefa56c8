/*
 * Slides this door to end, waits there 1.2 × time by tweening to the same point, then slides back
 * to start; instance holds the last started copy.
 */
using DG.Tweening;
using UnityEngine;

public class MenClick:MonoBehaviour
{
	public Vector2 start;
	public Vector2 end;
	public float time;
	public GameObject mask;
	public static MenClick instance;
	public void Start()
	{
		instance = this;
	}
	public void openMen()
	{
		audioManager.GetInstance().PlaySoundEffect("music/滑动门");
		transform.DOLocalMove(end,time).OnComplete(()=>
		{
			transform.DOLocalMove(end,time*1.2f).OnComplete(() =>
			{
				transform.DOLocalMove(start,time).OnComplete(()=>
				{
					
				});
			});
		});
	}
}
