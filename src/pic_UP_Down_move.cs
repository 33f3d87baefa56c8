/*
 * Runs a sliding-lock puzzle configured by Inspector arrays, moving buttons on X or Y per
 * isX_Move. Start snaps each button silently to its stop, and Click steps the clicked lock back
 * and forth through the stops as pic_R_L_move does. changePassWord tweens the button and opens
 * once every lock equals its ansList entry and GetCanOp allows.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 上下移动解密
/// </summary>
public class pic_UP_Down_move : baseGuizi
{
	Transform btn_return;
	Transform showItemGet;
	Transform item1;
	Transform openRoot;

	public Transform[] item_btn;
	ArrayList up = new ArrayList();
	int levelCount;


	public int[] lockList;



	public float[] targetPos;

	public int[] ansList;
	public bool isX_Move;
	bool isOpen;

	void Start()
	{
		// levelCount equals the number of stops, so locks stay in 0 to targetPos.Length - 1.
		levelCount = targetPos.Length;
		openRoot = transform.Find("openRoot");

		for (int i = 0; i < item_btn.Length; i++)
		{
			up.Add(false);
			NewEventInterface.AddOnEvent(item_btn[i], Click);
			// lockList needs one entry per button; the silent snap still runs the check, so
			// matching starting values open at once.
			changePassWord(item_btn[i].gameObject, lockList[i], false);
		}
	}
	void Click(Transform tr)
	{
		if (isOpen)
		{
			return;
		}
		for (int i = 0; i < item_btn.Length; i++)
		{
			if (tr == item_btn[i])
			{
				if ((bool)up[i])
				{
					lockList[i]--;
					if (lockList[i] == -1)
					{
						lockList[i] = 1;
						up[i] = false;
					}
				}
				else
				{
					lockList[i]++;
					if (lockList[i] == levelCount)
					{
						lockList[i] = levelCount - 2;
						up[i] = true;
					}
				}
				changePassWord(tr.gameObject, lockList[i]);
			}
		}
	}
	//改变密码
	void changePassWord(GameObject go, int numb, bool audio = true)
	{
		float pos = targetPos[numb];
		if (isX_Move)
		{
			go.transform.DOLocalMoveX(pos, 0.3f);
		}
		else
		{
			go.transform.DOLocalMoveY(pos, 0.3f);
		}
		if (audio)
		{
			audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		}
		for (int i = 0; i < lockList.Length; i++)
		{
			if (lockList[i] != ansList[i])
			{
				return;
			}
		}
		if (GetCanOp())
		{
			onOpen();
			isOpen = true;
		}
	}
}
