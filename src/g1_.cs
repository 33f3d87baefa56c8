/*
 * Runs a toggle puzzle: each of five buttons shows and hides fixed children of root, looked up by
 * the child names "1" to "5". After every click, check opens when all children of root are active
 * and GetCanOp allows it. The restart button hides every child.
 */
using UnityEngine;

public class g1_ : baseGuizi
{
    Transform btn1;
    Transform btn2;

    Transform btn3;

    Transform btn4;

    Transform btn5;

	Transform root;

    Transform reStartBtn;




    void Start()
    {
        // Each button is found by its child name, so the names in the hierarchy must match these
        // strings.
        btn1 = transform.Find("btn1");
        btn2 = transform.Find("btn2");
        btn3 = transform.Find("btn3");
        btn4 = transform.Find("btn4");
		btn5 = transform.Find("btn5");
		root = transform.Find("root");
        reStartBtn = transform.Find("reStartBtn");

        NewEventInterface.AddOnEvent(btn1, Click);
        NewEventInterface.AddOnEvent(btn2, Click);
        NewEventInterface.AddOnEvent(btn3, Click);
        NewEventInterface.AddOnEvent(btn4, Click);
		NewEventInterface.AddOnEvent(btn5, Click);
        NewEventInterface.AddOnEvent(reStartBtn, reStartBtnClick);
    }

    void reStartBtnClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        for (int i = 0; i < root.childCount; i++)
        {
            root.GetChild(i).gameObject.SetActive(false);
        }
    }


    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        // Each button applies a fixed set of changes. For example, btn2 shows 2 and 3 and hides 1,
        // and showing a child that is already shown changes nothing.
        if(tr == btn1)
        {
            openRoot(1);      
        }
        else if(btn2 == tr)
        {
			openRoot(2);
			openRoot(3);
			closeRoot(1);
        }
        else if(btn3 == tr)
        {
			openRoot(5);
			openRoot(3);
			closeRoot(4);
        }
        else if(btn4 == tr)
        {
			openRoot(4);
			closeRoot(2);
        }
		else if(btn5 == tr)
		{
			openRoot(2);
			openRoot(5);
			closeRoot(3);
		}

		check();
    }

    void oproot(int numb)
    {
        if(root.Find(numb.ToString()).gameObject.activeSelf)
        {
            closeRoot(numb);
        }
		else
		{
			openRoot(numb);
		}
    }

    void openRoot(int numb)
    {
        root.Find(numb.ToString()).gameObject.SetActive(true);
    }

    void closeRoot(int numb)
    {
        root.Find(numb.ToString()).gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns at the first inactive child. A root with no children passes at once and opens.
    /// </summary>
    void check()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            if(!root.GetChild(i).gameObject.activeSelf)
            {
                return;
            }
        }
        if (GetCanOp())
            onOpen();
    }
}
