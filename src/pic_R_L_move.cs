/*
 * Runs a sliding-lock panel: up to five buttons under op each step through stops on X, and onOpen
 * runs once the first btnCount locks sit on their answer stops. Start binds the buttons and snaps
 * each to its starting stop. Click1(GameObject) steps a lock and hands it to changePassWord, which
 * tweens the button, plays the click sound and tests the locks. Clicking the panel shrinks, fades
 * and hides it, and OnEnable plays the reverse.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 左右移动的机关类
/// </summary>
public class pic_R_L_move : baseGuizi
{
	Transform btn_return;
	Transform showItemGet;
	Transform item1;
	Transform openRoot;
	/// <summary>
	/// item按钮
	/// </summary>
	Transform item_btn1, item_btn2, item_btn3, item_btn4, item_btn5;
	/// <summary>
	/// 界面背景
	/// </summary>
	Transform Mask;
	/// <summary>
	/// 背景2,用于解决子物体与父物体的点击问题
	/// </summary>
	Transform mask2;


	/// <summary>
	/// btnCount is how many locks, from lock1 on, are checked; levelCount is how many stops each
	/// lock cycles through.
	/// </summary>
	public int btnCount, levelCount;

	/// <summary>
	/// Current stop of each button; the Inspector values are the starting stops.
	/// </summary>
	public int lock1, lock2, lock3, lock4, lock5;

	/// <summary>
	/// Local X of stops 0 to 3; any other stop index moves the button to X 0.
	/// </summary>
	public float targetPos1, targetPos2, targetPos3, targetPos4;

	public int ans1, ans2, ans3, ans4, ans5;

	bool isOpen;
	/// <summary>
	/// Lock direction: false counts up, true counts down.
	/// </summary>
	bool up1, up2, up3, up4, up5;
	//记录当前状态

	void Start()
	{
		item_btn1 = transform.Find("op/1");
		item_btn2 = transform.Find("op/2");
		item_btn3 = transform.Find("op/3");
		item_btn4 = transform.Find("op/4");
		item_btn5 = transform.Find("op/5");
		Mask = transform;
		openRoot = transform.Find("openRoot");
		NewEventInterface.AddOnEvent(Mask, Click1);
		if (item_btn1 != null)
		{
			EventInterface.AddOnEvent(item_btn1.gameObject, this.gameObject, "Click1", "onClick");
			// The snap goes through changePassWord, so it plays the sound and opens at once if the
			// starting locks already match.
			changePassWord(item_btn1.gameObject, lock1);
		}
		if (item_btn2 != null)
		{
			EventInterface.AddOnEvent(item_btn2.gameObject, this.gameObject, "Click1", "onClick");
			changePassWord(item_btn2.gameObject, lock2);
		}
		if (item_btn3 != null)
		{
			EventInterface.AddOnEvent(item_btn3.gameObject, this.gameObject, "Click1", "onClick");
			changePassWord(item_btn3.gameObject, lock3);
		}
		if (item_btn4 != null)
		{
			EventInterface.AddOnEvent(item_btn4.gameObject, this.gameObject, "Click1", "onClick");
			changePassWord(item_btn4.gameObject, lock4);
		}
		if (item_btn5 != null)
		{
			EventInterface.AddOnEvent(item_btn5.gameObject, this.gameObject, "Click1", "onClick");
			changePassWord(item_btn5.gameObject, lock5);
		}

		// mask2 shares the handler, but only a call passing the panel itself closes it.
		mask2 = transform.Find("Image");
		if (mask2 != null)
		{
			NewEventInterface.AddOnEvent(mask2, Click1);
		}

	}
	/// <summary>
	/// 新框架点击事件绑定
	/// </summary>
	/// <param name="tr"></param>
	public void Click1(Transform tr)
	{
		if (tr == Mask)
		{
			// OnKill fires when the tween completes or is killed, so the panel is deactivated
			// after shrinking.
			transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnKill(() =>
			{
				transform.gameObject.SetActive(false);
			});
			transform.GetComponent<Image>().DOFade(0, 0.35f);
		}
	}
	/// <summary>
	/// 缩放效果
	/// </summary>
	private void OnEnable()
	{
		base.OnEnable();
		// Zero-duration tweens snap scale and alpha to 0 so each enable pops in from hidden; an
		// Image component is required.
		transform.DOScale(0, 0);
		transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
		transform.GetComponent<Image>().DOFade(0, 0);
		transform.GetComponent<Image>().DOFade(0.7f, 0.5f);
	}
	/// <summary>
	/// 老框架点击事件绑定
	/// </summary>
	/// <param name="go"></param>
	public void Click1(GameObject go)
	{
		Transform tr = go.transform;
		if (tr == item_btn1)
		{
			// Locks bounce between 0 and levelCount - 1: with levelCount 4 the clicks give
			// 0,1,2,3,2,1,0,1, since passing an end reflects to its neighbour and flips the flag.
			// This needs levelCount of at least 2; the other branches repeat it per lock.
			if (up1)
			{
				lock1--;
				if (lock1 == -1)
				{
					lock1 = 1;
					up1 = false;
				}
			}
			else
			{
				lock1++;
				if (lock1 == levelCount)
				{
					lock1 = levelCount - 2;
					up1 = true;
				}
			}
			changePassWord(go, lock1);
		}
		else if (tr == item_btn2)
		{
			if (up2)
			{
				lock2--;
				if (lock2 == -1)
				{
					lock2 = 1;
					up2 = false;
				}
			}
			else
			{
				lock2++;
				if (lock2 == levelCount)
				{
					lock2 = levelCount - 2;
					up2 = true;
				}
			}
			changePassWord(go, lock2);
		}
		else if (tr == item_btn3)
		{
			if (up3)
			{
				lock3--;
				if (lock3 == -1)
				{
					lock3 = 1;
					up3 = false;
				}
			}
			else
			{
				lock3++;
				if (lock3 == levelCount)
				{
					lock3 = levelCount - 2;
					up3 = true;
				}
			}
			changePassWord(go, lock3);
		}
		else if (tr == item_btn4)
		{
			if (up4)
			{
				lock4--;
				if (lock4 == -1)
				{
					lock4 = 1;
					up4 = false;
				}
			}
			else
			{
				lock4++;
				if (lock4 == levelCount)
				{
					lock4 = levelCount - 2;
					up4 = true;
				}
			}
			changePassWord(go, lock4);
		}
		else if (tr == item_btn5)
		{
			if (up5)
			{
				lock5--;
				if (lock5 == -1)
				{
					lock5 = 1;
					up5 = false;
				}
			}
			else
			{
				lock5++;
				if (lock5 == levelCount)
				{
					lock5 = levelCount - 2;
					up5 = true;
				}
			}
			changePassWord(go, lock5);
		}
	}
	/// <summary>
	/// 改变按钮密码
	/// </summary>
	/// <param name="go"></param>
	/// <param name="numb"></param>
	void changePassWord(GameObject go, int numb)
	{
		// Once opened, buttons no longer move or make sound, though Click1 still changes the
		// counters.
		if (isOpen)
		{
			return;
		}
		float pos = 0;
		switch (numb)
		{
			case 0:
				pos = targetPos1;
				break;
			case 1:
				pos = targetPos2;
				break;
			case 2:
				pos = targetPos3;
				break;
			case 3:
				pos = targetPos4;
				break;
		}
		go.transform.DOLocalMoveX(pos, 0.3f);
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		// A btnCount outside 1 to 5 never opens; isOpen is set right after onOpen so it runs once.
		if (btnCount == 1)
		{
			if (lock1 == ans1)
			{
				onOpen();
				isOpen = true;
			}
		}
		else if (btnCount == 2)
		{
			if (lock1 == ans1 && lock2 == ans2)
			{
				onOpen();
				isOpen = true;
			}
		}
		else if (btnCount == 3)
		{
			if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3)
			{
				onOpen();
				isOpen = true;
			}
		}
		else if (btnCount == 4)
		{
			if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4)
			{
				onOpen();
				isOpen = true;
			}
		}
		else if (btnCount == 5)
		{
			if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4 && lock5 == ans5)
			{
				onOpen();
				isOpen = true;
			}
		}
	}
}
