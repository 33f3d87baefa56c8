using UnityEngine;

/// <summary>
/// A step opened by a click on its "click" child, or by the "open" message that a solved puzzle
/// below it sends to its grandparent (changePosOP_shudu, pingtuOP, pingtuOP_1,
/// pingtuOP_g1_kaimen). It completes as baseGuizi does when its checks pass.
/// </summary>
public class open_guizi : baseGuizi
{
	void Start()
	{
		Transform click = transform.Find("click");
		if (click != null)
			NewEventInterface.AddOnEvent(click, Click);
	}

	public void Click(Transform tr)
	{
		open();
	}

	void open()
	{
		if (GetCanOp())
			onOpen();
	}
}
