/*
 * Small panel whose pjBtn calls GameManager.goPJPanel and whose close button destroys the panel,
 * both after a click sound. Start loads the saved cur_lookTimes count and sets the static
 * instance.
 */
using UnityEngine;

public class noAdsPanel : MonoBehaviour
{
	public Transform pjBtn;

	public Transform close;

	public static noAdsPanel instance;

	private bool timeOver3;

	private bool btn2Click;

	private int cur_lookTimes = 0;

	private void Start()
	{
		cur_lookTimes = PlayerPrefs.GetInt("cur_lookTimes", 0);
		instance = this;
		NewEventInterface.AddOnEvent(pjBtn, Click);
		NewEventInterface.AddOnEvent(close, Click);
	}

	private void Click(Transform tr)
	{
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		if (tr == pjBtn)
		{
			GameManager.GetInstance().goPJPanel();
		}
		else if (tr == close)
		{
			closePanel();
		}
	}

	private void addGoldByLook(int numb)
	{
		GameManager.GetInstance().setGoldCount(numb);
	}

	private void closePanel()
	{
		Destroy(gameObject);
	}
}
