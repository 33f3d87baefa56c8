/*
 * Runs a puzzle where one of four selectable items is put on one side and weight buttons on the
 * other, and a pointer tilts by the difference. Picking an item tints every fmgtras image and
 * starts p1g at 1, each further click with that same item raises p1g, and FaMaClick and
 * FaMaBackClick add or remove weights in p2g. Every change goes through PGUpdate, which rotates pg
 * and then calls Check. When both counts reach the target for the chosen item, the item is
 * exchanged through gameSceneManager and Init resets everything.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TianPing : baseGuizi
{
    /// <summary>
    /// Count on the item side, starting at 1 when an item is chosen; it can grow past 10, but only
    /// the first ten fmgtras are ever shown.
    /// </summary>
    public int p1g;

    /// <summary>
    /// Weight total; FaMaClick can bring it to at most 1+2+3+3 = 9.
    /// </summary>
    public int p2g;

    /// <summary>
    /// Count images, of which at most one is active: fmgtras[p1g-1] while p1g is 1..10, else
    /// fmgtras[9].
    /// </summary>
    public Transform[] fmgtras;

    /// <summary>
    /// Name of the chosen item; an empty string means nothing is chosen yet.
    /// </summary>
    public string selFmName;

    public Transform pg;

    public Transform[] fmaBtns;

    public Transform[] fmaBackBtns;

    public Transform item1;

    public Transform item2;

    public Transform item3;

    public Transform item4;


    void OnEnable()
    {
        Init();
    }

    void Start()
    {

    }

    public void Init()
    {
        selFmName = "";

        // This must run before p1g is zeroed, because p1g is what tells Init which count image is
        // still showing.
        if (p1g > 0 && p1g <= 10)
        {
            fmgtras[p1g - 1].gameObject.SetActive(false);
        }
        else if (p1g > 10)
        {
            fmgtras[9].gameObject.SetActive(false);
        }

        p1g = 0;
        p2g = 0;

        for (int i = 0; i < fmaBtns.Length; i++)
        {
            fmaBtns[i].gameObject.SetActive(true);
            fmaBackBtns[i].gameObject.SetActive(false);
        }

        PGUpdate();
    }

    public void FmClick()
    {
        GameObject g = gameSceneManager.instance.GetSelectOBJ();

        if (null == g)
            return;

        // An item can only be chosen while none is; after that, other items are ignored until Init
        // runs.
        if (selFmName == "")
        {
            if (g.name == "s1_fmh" || g.name == "s1_fmhei" || g.name == "s1_fmhuang" || g.name == "s1_fmq")
            {
                Color m_c = new Color();

                if (g.name == "s1_fmh")
                    m_c = new Color(0.7f, 0.25f, 0.25f);
                else if (g.name == "s1_fmq")
                    m_c = new Color(0.42f, 0.6f, 0.7f);
                else if (g.name == "s1_fmhei")
                    m_c = new Color(0.1f, 0.1f, 0.1f);
                else if (g.name == "s1_fmhuang")
                    m_c = new Color(0.66f, 0.5f, 0.2f);

                for (int i = 0; i < fmgtras.Length; i++)
                {
                    fmgtras[i].GetComponent<Image>().color = m_c;
                }

                print(g.name);

                selFmName = g.name;
                p1g = 1;
                print(selFmName);
                fmgtras[p1g - 1].gameObject.SetActive(true);
                PGUpdate();
            }
        }
        else
        {
            // Only the chosen item raises the count. For example, going from 3 to 4 hides
            // fmgtras[2] and shows fmgtras[3].
            if (selFmName == g.name)
            {
                p1g++;

                if (p1g <= 10)
                {
                    fmgtras[p1g - 2].gameObject.SetActive(false);
                    fmgtras[p1g - 1].gameObject.SetActive(true);
                }
                else
                {
                    // Past 10 the last image just stays shown, so the count keeps rising without
                    // any change on screen.
                    fmgtras[8].gameObject.SetActive(false);
                    fmgtras[9].gameObject.SetActive(true);
                }

                PGUpdate();
            }
        }
    }

    /// <summary>
    /// g is 1..4 and selects both the button and its matching back button. Button 4 adds 3 rather
    /// than 4, and hiding the button means each weight counts at most once until it is taken back.
    /// </summary>
    public void FaMaClick(int g)
    {
        if (g == 4)
        {
            p2g += 3;
        }
        else
        {
            p2g += g;
        }

        fmaBtns[g - 1].gameObject.SetActive(false);
        fmaBackBtns[g - 1].gameObject.SetActive(true);

        PGUpdate();
    }

    public void FaMaBackClick(int g)
    {
        if (g == 4)
        {
            p2g -= 3;
        }
        else
        {
            p2g -= g;
        }

        fmaBtns[g - 1].gameObject.SetActive(true);
        fmaBackBtns[g - 1].gameObject.SetActive(false);

        PGUpdate();
    }

    public void PGUpdate()
    {
        // Tilts the pointer by p1g - p2g degrees over half a second; for example, p1g 9 and p2g 6
        // give 3 degrees. Check runs at once, without waiting for the tween.
        pg.DORotate(new Vector3(0, 0, p1g - p2g), 0.5f);

        Check();
    }

    public void Check()
    {
        // Items s1_fmh and s1_fmhuang need 9 and 9; s1_fmhei and s1_fmq need 6 and 6. Since p2g
        // cannot pass 9, these targets can be reached.
        if (selFmName == "s1_fmh")
        {
            if (p1g == 9 && p2g == 9)
            {
                gameSceneManager.instance.getItem(item1, "s1_fmh1");
                gameSceneManager.instance.useItem("s1_fmh");
                Init();
            }
        }
        else if (selFmName == "s1_fmhei")
        {
            if (p1g == 6 && p2g == 6)
            {
                gameSceneManager.instance.getItem(item2, "s1_fmhei1");
                gameSceneManager.instance.useItem("s1_fmhei");
                Init();
            }
        }
        else if (selFmName == "s1_fmhuang")
        {
            if (p1g == 9 && p2g == 9)
            {
                gameSceneManager.instance.getItem(item3, "s1_fmhuang1");
                gameSceneManager.instance.useItem("s1_fmhuang");
                Init();
            }
        }
        else if (selFmName== "s1_fmq")
        {
            if (p1g == 6 && p2g == 6)
            {
                gameSceneManager.instance.getItem(item4, "s1_fmq1");
                gameSceneManager.instance.useItem("s1_fmq");
                Init();
            }
        }
    }
}
