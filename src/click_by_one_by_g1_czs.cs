/*
 * Checks taps on digit buttons against the comma-separated sequence in Answerstr. Each Click1
 * first rotates item to an angle set by the digit, then compares the digit with the entry at
 * index. A match on any entry but the last advances index. A mismatch resets index to 0. Matching
 * the last entry also resets index, and calls onOpen and sets isOver when GetCanOp allows it;
 * isOver then blocks every later click. The reStart button resets index and turns item back to 0°.
 */
using UnityEngine;
using DG.Tweening;

public class click_by_one_by_g1_czs : baseGuizi
{
    public string Answerstr;
    string nextNumb;
    int index;
    string[] st;
    bool isOver, isInit;
    Transform item;
    Transform reStart;
    void Start()
    {
        if (Answerstr != "")
        {
            // st is built only when Answerstr is not empty, and check reads it by index.
            st = Answerstr.Split(',');
            index = 0;
        }
        item = transform.Find("item");
        reStart = transform.Find("reStart");
        NewEventInterface.AddOnEvent(reStart, restartClick);
        isInit = true;
    }
    void init()
    {
        index = 0;
    }
    void ro(int numb)
    {
        // Angle is (numb - 1) × -45 over 0.1 s. For example, 3 gives -90° and 0 gives 45°.
        item.transform.DOLocalRotate(new Vector3(0, 0, (numb - 1) * (-45)), 0.1f);
    }
    void OnEnable()
    {
        base.OnEnable();
        // isInit is set in Start and never cleared. After Start has run, this returns before init,
        // so enabling again keeps the current index.
        if (isOver || isInit)
        {
            return;
        }
        init();
    }
    void restartClick(Transform tr)
    {
        init();
        item.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);
    }
    public void Click1(GameObject go)
    {
        if (isOver)
        {
            return;
        }
        // The name is parsed for the rotation before the digit branches below, so any numeric name
        // rotates item.
        ro(int.Parse(go.name));
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name == "1")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }   else if (go.name == "2")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        } else if (go.name == "3")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "4")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "5")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "6")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "7")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "8")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "9")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "0")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
    }
    bool check(string numb)
    {
        // Entries and button names are compared as integers, so "03" matches "3".
        if (int.Parse(st[index]) == int.Parse(numb))
        {
            // Example with "3,1,4": taps 3 and 1 return true and move index to 2. Tap 4 reaches
            // the last entry, opens, and returns false, so Click1 resets index.
            if (index == st.Length - 1)
            {
                print(11);
                if (GetCanOp())
                {
                    onOpen();
                    // isOver is set only when GetCanOp allowed the open. Otherwise the sequence
                    // can be entered again.
                    isOver = true;
                }
                return false;
            }
            else
            {
                index++;
                return true;
            }
        }
        return false;
    }
}
