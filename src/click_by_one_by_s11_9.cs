/*
 * Checks an ordered sequence of button presses against Answerstr, given as comma-separated
 * numbers. Each press turns item by 30 degrees and compares the button's name with the expected
 * entry. A correct press moves to the next entry, and a wrong one resets progress to the start. A
 * full match calls onOpen and locks the puzzle, if GetCanOp allows it. OnEnable resets progress
 * unless the puzzle is solved.
 */
using UnityEngine;

public class click_by_one_by_s11_9 : baseGuizi
{
    public string Answerstr;
    string nextNumb;
    int index;
    string[] st;
    bool isOver;
    int startR;
    Transform item;
    // Start is called before the first frame update
    void Start()
    {
        // With an empty Answerstr, st stays unset, so check relies on Answerstr being filled in.
        if(Answerstr!="")
        {
            st = Answerstr.Split(',');
            index = 0;
        }
        item = transform.Find("item");
    }

    void init()
    {
        index = 0;
    }

    void OnEnable()
    {
        base.OnEnable();
        if (isOver)
            return;
        init();
    }


    public void Click1(GameObject go)
    {
        if (isOver)
            return;
        if (go.name =="1")
            startR++;
        else
            startR--;
        // A button named "1" turns item forward and any other name turns it back; startR 3 gives
        // 90 degrees.
        item.localRotation = Quaternion.Euler(0, 0, startR*30);
        // After twelve steps in one direction, 360 degrees, startR returns to 0, which leaves the
        // rotation looking the same.
        if(startR*30>=360||startR*30<=-360)
        {
            startR = 0;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // check returns true only for a correct, non-final press; a final match also returns false
        // and resets index, and isOver then blocks further presses.
        if (check(go.name))
            return;
        init();
    }

    bool check(string numb)
    {
        // Button names must parse as integers; with "1,2,1", the presses 1, 2, 1 solve it.
        if (int.Parse(st[index]) == int.Parse(numb))
        {
            if (index == st.Length - 1)
            {
                print(11);
                Debug.Log(GetCanOp());
                if (GetCanOp())
                {
                    onOpen();
                    isOver = true;
                }
                
                return false;
            }
            index++;
            return true;
        }
        return false;
    }
}
