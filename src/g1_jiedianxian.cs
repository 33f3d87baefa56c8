/*
 * Runs a connect-the-lines puzzle. Clicking a source under "btn" highlights the child of the same
 * name under "sele", and a target under "btn2" then shows link/<source>/<target> and marks
 * linkBool/<target> as used. Click1 sends each click by its parent, and isOver checks the four
 * link groups after every new link. The reStart button calls init to clear the highlight, the
 * links and the marks; Over blocks further clicks once the puzzle has opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class g1_jiedianxian : baseGuizi
{
    Transform seleRoot;

    Transform seleTr1;
    Transform seleTr2;
    Transform seleTr3;
    Transform seleTr4;


    Transform linkRoot;

    Transform btnRoot;
    Transform btn2Root;

    Transform linkBool;

    Transform btnTr1;
    Transform btnTr2;
    Transform btnTr3;
    Transform btnTr4;


    Transform cur_seleTr;

    Transform reStart;

    /// <summary>
    /// Set only after a successful open, and init does not clear it.
    /// </summary>
    bool Over;

	void Start ()
    {
        linkBool = transform.Find("linkBool");

        seleRoot = transform.Find("sele");
        btnRoot = transform.Find("btn");
        btn2Root = transform.Find("btn2");

        seleTr1 = transform.Find("btn/1");
        seleTr2 = transform.Find("btn/2");
        seleTr3 = transform.Find("btn/3");
        seleTr4 = transform.Find("btn/4");

        linkRoot = transform.Find("link");

        btnTr1 = transform.Find("btn2/1");
        btnTr2 = transform.Find("btn2/2");
        btnTr3 = transform.Find("btn2/3");
        btnTr4 = transform.Find("btn2/4");

        reStart = transform.Find("reStart");

        NewEventInterface.AddOnEvent(reStart, Click);
    }

    void init()
    {
        changeSele(null);

        for (int i = 0; i < linkRoot.childCount; i++)
        {
            for (int j = 0; j < linkRoot.GetChild(i).childCount; j++)
            {
                linkRoot.GetChild(i).GetChild(j).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < linkBool.childCount; i++)
        {
            linkBool.GetChild(i).gameObject.SetActive(false);
        }
    }

    void Click(Transform tr)
    {
			init();
    }

    void Click1(GameObject go)
    {
        if(Over)
        {
            return;
        }

        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        Transform tr = go.transform;

        if(tr.parent == btnRoot)
        {
            seleop(tr);
        }
        else if(tr.parent == btn2Root)
        {
            choseop(tr);
        }
    }

    /// <summary>
    /// With a source already highlighted, changeSele moves the highlight to the new one, even if it
    /// is the same one.
    /// </summary>
    void seleop(Transform tr)
    {
        if(null != cur_seleTr)
        {
            changeSele(tr);
        }
        else
        {
            cur_seleTr = tr;

            seleRoot.Find(cur_seleTr.name).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Passing null only clears the highlight and the selection; it does nothing when nothing is
    /// selected.
    /// </summary>
    void changeSele(Transform tr)
    {
        if(null == cur_seleTr)
        {
            return;
        }

        if(null == tr)
        {
            seleRoot.Find(cur_seleTr.name).gameObject.SetActive(false);
            cur_seleTr = null;
            return;
        }

        seleRoot.Find(cur_seleTr.name).gameObject.SetActive(false);
        seleRoot.Find(tr.name).gameObject.SetActive(true);
        cur_seleTr = tr;


    }

    void choseop(Transform tr)
    {
        // A target click with no source selected is ignored.
        if(null == cur_seleTr)
        {
            return;
        }

        // Each target can be linked only once. Clicking a used target just drops the current
        // source selection.
        if(linkBool.Find(tr.name).gameObject.activeSelf)
        {
            changeSele(null);
        }
        else
        {
            linkRoot.Find(cur_seleTr.name).Find(tr.name).gameObject.SetActive(true);

            linkBool.Find(tr.name).gameObject.SetActive(true);

            changeSele(null);
            
            isOver();
        }

    }

    /// <summary>
    /// Link groups are checked by child index, not by name. Group 0 may have only "2" active, group
    /// 1 only "3", group 2 only "1", and group 3 only "4". Any other active link in a group returns
    /// at once.
    /// </summary>
    void isOver()
    {
        Transform linkRoot234;

        linkRoot234 = linkRoot.GetChild(0);

        bool is2 = false;

        bool is3 = false;

        bool is1 = false;
        bool is4 = false;



        for (int i = 0; i < linkRoot234.childCount; i++)
        {
            Transform tr = linkRoot234.GetChild(i);

            if(tr.name != "2" && tr.gameObject.activeSelf )
            {
                return;
            }

            if(tr.name == "2" && tr.gameObject.activeSelf)
                is2 = true;
        }

        linkRoot234 = linkRoot.GetChild(1);

        for (int i = 0; i < linkRoot234.childCount; i++)
        {
            Transform tr = linkRoot234.GetChild(i);

            if(tr.name != "3" && tr.gameObject.activeSelf)
            {
                return;
            }

            if(tr.name == "3" && tr.gameObject.activeSelf)
                is3 = true;
        }

        linkRoot234 = linkRoot.GetChild(2);

        for (int i = 0; i < linkRoot234.childCount; i++)
        {
            Transform tr = linkRoot234.GetChild(i);

            if(tr.name != "1" && tr.gameObject.activeSelf)
            {
                return;
            }

            if(tr.name == "1" && tr.gameObject.activeSelf)
                is1 = true;
        }

        linkRoot234 = linkRoot.GetChild(3);

        for (int i = 0; i < linkRoot234.childCount; i++)
        {
            Transform tr = linkRoot234.GetChild(i);

            if(tr.name != "4" && tr.gameObject.activeSelf)
            {
                return;
            }

            if(tr.name == "4" && tr.gameObject.activeSelf)
                is4 = true;
        }

        // Each group also needs its one allowed link to be active. For example, group 0 with
        // nothing active leaves is2 false and blocks the open.
        if(is2 & is3 & is1 & is4)
        {
            if (GetCanOp())
            {
                onOpen();
                Over = true;
            }
        }
    }
}
