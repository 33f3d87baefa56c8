/*
 * Runs a three-counter puzzle: each counter is shown as the number of active leading children
 * under root1, root2 and root3. Buttons change the counters by fixed steps kept within 0..6, and
 * changeValue redraws all three after every click. The puzzle opens at 4, 2, 4 when GetCanOp
 * allows it, and the reStart button returns it to 2, 5, 4.
 */
using UnityEngine;
using DG.Tweening;

public class g1_btnClickGame : baseGuizi
{

    Transform btn1;

    Transform btn2;

    Transform btn3;

    Transform root1;

    Transform root2;

    Transform root3;

    Transform reStartBtn;

    int start1;

    int start2;

    int start3;

    /// <summary>
    /// Set at the end of Start. On the first enable, OnEnable runs before Start has found the
    /// roots, so init is skipped there until Start has run.
    /// </summary>
    bool isInit;

    void Start()
    {
        btn1 = transform.Find("btn1");
        btn2 = transform.Find("btn2");
        btn3 = transform.Find("btn3");


        root1 = transform.Find("root1");
        root2 = transform.Find("root2");
        root3 = transform.Find("root3");
        reStartBtn = transform.Find("reStart");

        NewEventInterface.AddOnEvent(btn1, Click);
        NewEventInterface.AddOnEvent(btn2, Click);
        NewEventInterface.AddOnEvent(btn3, Click);
        NewEventInterface.AddOnEvent(reStartBtn, Click);

        init();

        isInit = true;
    }

    void OnEnable()
    {
        base.OnEnable();

        if(!isInit)
        {
            return;
        }

        init();

    }

    void init()
    {
        start1 = 2;
        start2 = 5;
        start3 = 4;
        changeValue();
    }

    /// <summary>
    /// Hides every child, then shows the first start1, start2 and start3 children. Each root needs
    /// at least as many children as its counter can reach, up to 6.
    /// </summary>
    void changeValue()
    {
        for (int i = 0; i < root1.childCount; i++)
        {
            root1.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < root2.childCount; i++)
        {
            root2.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < root3.childCount; i++)
        {
            root3.GetChild(i).gameObject.SetActive(false);
        }


        for (int i = 0; i < start1; i++)
        {
            root1.GetChild(i).gameObject.SetActive(true);
        }

        for (int i = 0; i < start2; i++)
        {
            root2.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < start3; i++)
        {
            root3.GetChild(i).gameObject.SetActive(true);
        }
    }

    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        // btn1 adds 3 to the first counter and takes 2 from the second. From 2, 5, 4 this gives 5,
        // 3, 4.
        if (tr == btn1)
        {
            addNumb(1);

            addNumb(1);

            addNumb(1);

            deleNumb(2);

            deleNumb(2);
        }
        else if (tr == btn2)
        {
            // From 2, 5, 4, btn2 gives 0, 5, 3. The second decrement of counter 1 stops at 0, so
            // it has no effect.
            deleNumb(3);

            deleNumb(1);

            deleNumb(1);
        }
        else if (tr == btn3)
        {
            addNumb(3);

            addNumb(3);

            addNumb(2);
        }
        else if (tr == reStartBtn)
        {
            // The values are only set here; the shared changeValue call below redraws them, and
            // the check after it cannot pass, because 2, 5, 4 is not the target.
            start1 = 2;
            start2 = 5;
            start3 = 4;
        }


        changeValue();

        if (start1 == 4 && start2 == 2 && start3 == 4)
        {
            if (GetCanOp())
                onOpen();
        }
    }

    void addNumb(int numbIndex)
    {
        switch (numbIndex)
        {
            case 1:
                // Each counter stops at 6, so some of a button's three additions can be lost. For
                // example, 5 plus three becomes 6, not 8.
                if (start1 < 6)
                {
                    start1++;
                }
                break;
            case 2:
                if (start2 < 6)
                {
                    start2++;
                }
                break;
            case 3:
                if (start3 < 6)
                {
                    start3++;
                }
                break;
        }

    }

    void deleNumb(int numbIndex)
    {
        switch (numbIndex)
        {
            case 1:
                if (start1 > 0)
                {
                    start1--;
                }
                break;
            case 2:
                if (start2 > 0)
                {
                    start2--;
                }
                break;
            case 3:
                if (start3 > 0)
                {
                    start3--;
                }
                break;
        }
        
    }
}
