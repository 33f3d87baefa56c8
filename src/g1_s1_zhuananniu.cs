/*
 * Runs a knob that turns 30 degrees per click, with the step count star1 choosing how many lights
 * show from arr. Reaching step 9 opens.
 */
using UnityEngine;
using DG.Tweening;
public class g1_s1_zhuananniu : baseGuizi
{
	Transform btn1;

	Transform lightRoot;

	int star1;

	/// <summary>
	/// Number of lights for each step 0..11; for example, step 9 shows arr[9] = 2. lightRoot needs
	/// at least 7 children.
	/// </summary>
	int[] arr = new int[]{0,7,3,2,1,0,7,5,4,2,3,6};

	float jiaodu = 30;

	void Start()
	{
		btn1 = transform.Find("1");

		lightRoot = transform.Find("lightRoot");

		NewEventInterface.AddOnEvent(btn1, Click);

		init();
	}

	void init()
	{
		if(btn1)
		{
			btn1.transform.localRotation = Quaternion.Euler(0,0,0);
		}

	}

	public void Click(Transform tr)
	{
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

		if (tr == btn1)
		{
			star1++;

			// Step 12 would make 360 degrees, so it wraps to 0 and star1 stays within 0..11 as an
			// index into arr.
			if(star1*(jiaodu) >=360 || star1*(jiaodu) <= -360)
			{
				star1 = 0;
			}

			tr.DOLocalRotate(new Vector3(0, 0, star1 * jiaodu), 0.2f);
		}

		change();

		// Nine clicks from the start reach 270 degrees and open.
		if (star1 == 9)
		{
			onOpen();
		}
	}

	void change()
	{
		for (int i = 0; i < lightRoot.childCount; i++)
		{
			lightRoot.GetChild(i).gameObject.SetActive(false);
		}

		int count = arr[star1];

		for (int i = 0; i < count; i++)
		{
			lightRoot.GetChild(i).gameObject.SetActive(true);
		}
	}

	void Update()
	{

	}
}
