/*
 * Runs a rotation puzzle: each click turns a button one step of 每次旋转的角度 about Z. Once every star
 * count equals its ans entry and GetCanOp allows, onOpen runs and later clicks are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
/// <summary>
/// 旋转解密
/// </summary>
public class pic_ro : baseGuizi
{
	public int btnCount;

	public List<Transform> btn;
	public List<int> star;
	public List<int> ans;
	bool isOver;

	public float 每次旋转的角度;

	void Start()
	{
		for (int j = 0; j < btn.Count; j++)
		{
			NewEventInterface.AddOnEvent(btn[j], Click);
		}
		init();
	}
	void init()
	{
		for (int i = 0; i < btn.Count; i++)
		{
			btn[i].transform.localRotation = Quaternion.Euler(0, 0, star[i] * 每次旋转的角度);
		}
	}

	public void Click(Transform tr)
	{
		if (isOver)
		{
			return;
		}
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		for (int i = 0; i < btn.Count; i++)
		{
			if (tr == btn[i])
			{
				star[i]++;
				// Counts wrap on a full turn: at 90 degrees per step, the fourth click reaches
				// 360, so star resets to 0.
				if (star[i] * 每次旋转的角度 >= 360 || star[i] * 每次旋转的角度 <= -360)
				{
					star[i] = 0;
				}
				tr.DOLocalRotate(new Vector3(0, 0, star[i] * 每次旋转的角度), 0.2f);
				break;
			}
		}
		check();
	}
	void check()
	{
		for (int i = 0; i < star.Count; i++)
		{
			if (star[i] != ans[i])
			{
				return;
			}
		}
		success();
	}
	void success()
	{
		if (GetCanOp())
		{
			onOpen();
			isOver = true;
		}
	}
	void Update()
	{

	}
}
