/*
 * On start, goes through seven pages and checks each one through showXiongShou. For every page
 * that passes, it shows the child player/<n> and fades its image from clear to opaque over 6
 * seconds. The pages do not depend on each other, so any mix of them can appear together.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class gameOverShow : MonoBehaviour
{
    Transform root;
	Transform mask;
    void Start()
    {
        root = transform.Find("player");

		if(showXiongShou.page1IsOK())
		{
			// Find returns a Transform, which is held here as a Component only to reach gameObject
			// and the Image.
			Component one = root.Find(1.ToString());

			one.gameObject.SetActive(true);

			// A zero-length fade sets the alpha to 0 at once, so the 6-second fade below always
			// starts from fully clear.
			one.GetComponent<Image>().DOFade(0, 0);

			one.GetComponent<Image>().DOFade(1, 6);
		}
		if(showXiongShou.page2IsOK())
		{
			Component two = root.Find(2.ToString());

			two.gameObject.SetActive(true);

			two.GetComponent<Image>().DOFade(0, 0);

			two.GetComponent<Image>().DOFade(1, 6);
		}
		if(showXiongShou.page3IsOK())
		{
			Component three = root.Find(3.ToString());

			three.gameObject.SetActive(true);

			three.GetComponent<Image>().DOFade(0, 0);

			three.GetComponent<Image>().DOFade(1, 6);
		}
		if(showXiongShou.page4IsOK())
		{
			Component four = root.Find(4.ToString());

			four.gameObject.SetActive(true);

			four.GetComponent<Image>().DOFade(0, 0);

			four.GetComponent<Image>().DOFade(1, 6);
		}
		if(showXiongShou.page5IsOK())
		{
			Component five = root.Find(5.ToString());

			five.gameObject.SetActive(true);

			five.GetComponent<Image>().DOFade(0, 0);

			five.GetComponent<Image>().DOFade(1, 6);
		}
		if(showXiongShou.page6IsOK())
		{
			Component six = root.Find(6.ToString());

			six.gameObject.SetActive(true);
			
			six.GetComponent<Image>().DOFade(0, 0);

			six.GetComponent<Image>().DOFade(1, 6);
		}
		if(showXiongShou.page7IsOK())
		{
			Component seven = root.Find(7.ToString());

			seven.gameObject.SetActive(true);

			seven.GetComponent<Image>().DOFade(0, 0);

			seven.GetComponent<Image>().DOFade(1, 6);
		}
    }

    void Update()
    {
        
    }
}
