/*
 * Runs a digit-wheel lock with up to eight buttons named "1" to "8" under this object, each
 * showing its digit in a child Text. Start finds whichever buttons exist and hooks Click to them.
 * Each press advances that digit by one, wrapping 9 to 0, and check compares the first btnCount
 * digits with the strings a1 to a8. On a match success asks GetCanOp, then calls onOpen and sets
 * isOver, after which presses are ignored. Re-enabling the lock resets every present digit to "0".
 */
using UnityEngine;
using UnityEngine.UI;

public class inputNumbPassWord : baseGuizi
{
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform btn6;
    Transform btn7;
    Transform btn8;
    Transform Mask;
    /// <summary>
    /// The labels are the only store of the digits; Click reads each digit back from its label with
    /// int.Parse.
    /// </summary>
    Text text1, text2, text3, text4, text5, text6, text7, text8;
    /// <summary>
    /// Answers are compared as strings, so a digit must be written exactly as its label shows it,
    /// e.g. "5", not "05".
    /// </summary>
    public string a1, a2, a3, a4, a5, a6, a7, a8;
    /// <summary>
    /// Sets how many leading digits are checked; a value outside 1 to 8 matches no branch in check,
    /// so the lock never opens.
    /// </summary>
    public int btnCount;
    bool isOver;
    bool isInit;

    private void OnEnable()
    {
        base.OnEnable();
        // On the first activation OnEnable runs before Start, isInit is still false and the labels
        // keep their prefab text; later activations reset them.
        if (isInit)
        {
            // A label is reset only if its button was found in Start, so missing buttons leave
            // their text fields unset and untouched.
            if (btn1)
            {
                text1.text = "0";
            }
            if (btn2)
            {
                text2.text = "0";
            }
            if (btn3)
            {
                text3.text = "0";
            }
            if (btn4)
            {
                text4.text = "0";
            }
            if (btn5)
            {
                text5.text = "0";
            }
            if (btn6)
            {
                text6.text = "0";
            }
            if (btn7)
            {
                text7.text = "0";
            }
            if (btn8)
            {
                text8.text = "0";
            }
        }
       
    }


    void Start () {
        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");
        btn7 = transform.Find("7");
        btn8 = transform.Find("8");
        Mask = this.transform;
        // Each button needs a child named "Text" holding its Text component, e.g. "3/Text" for
        // button 3.
        if (btn1)
        {
            text1 = transform.Find("1/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn1, Click);
        }
        if (btn2)
        {
            text2 = transform.Find("2/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn2, Click);
        }
        if (btn3)
        {
            text3 = transform.Find("3/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn3, Click);
        }
        if (btn4)
        {
            text4 = transform.Find("4/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn4, Click);
        }
        if (btn5)
        {
            text5 = transform.Find("5/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn5, Click);
        }
        if (btn6)
        {
            text6 = transform.Find("6/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn6, Click);
        }
        if (btn7)
        {
            text7 = transform.Find("7/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn7, Click);
        }
        if (btn8)
        {
            text8 = transform.Find("8/Text").GetComponent<Text>();
            NewEventInterface.AddOnEvent(btn8, Click);
        }
        isInit = true;
    }



    public void Click(Transform tr)
    {
        if (isOver)
        { return; }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn1)
        {
            // Example: a label "9" becomes "0" and "3" becomes "4", so each wheel cycles through
            // ten values.
            if (int.Parse(text1.text) == 9)
            {
                text1.text = 0 + "";
            }
            else
            {
                text1.text = (int.Parse(text1.text) + 1) + "";
            }
        }
        else if (tr == btn2)
        {
            if (int.Parse(text2.text) == 9)
            {
                text2.text = 0 + "";
            }
            else
            {
                text2.text = (int.Parse(text2.text) + 1) + "";
            }
        }
        else if (tr == btn3)
        {
            if (int.Parse(text3.text) == 9)
            {
                text3.text = 0 + "";
            }
            else
            {
                text3.text = (int.Parse(text3.text) + 1) + "";
            }
        }
        else if (tr == btn4)
        {
            if (int.Parse(text4.text) == 9)
            {
                text4.text = 0 + "";
            }
            else
            {
                text4.text = (int.Parse(text4.text) + 1) + "";
            }
        }
        else if (tr == btn5)
        {
            if (int.Parse(text5.text) == 9)
            {
                text5.text = 0 + "";
            }
            else
            {
                text5.text = (int.Parse(text5.text) + 1) + "";
            }
        }
        else if (tr == btn6)
        {
            if (int.Parse(text6.text) == 9)
            {
                text6.text = 0 + "";
            }
            else
            {
                text6.text = (int.Parse(text6.text) + 1) + "";
            }
        }
        else if (tr == btn7)
        {
            if (int.Parse(text7.text) == 9)
            {
                text7.text = 0 + "";
            }
            else
            {
                text7.text = (int.Parse(text7.text) + 1) + "";
            }
        }
        else if (tr == btn8)
        {
            if (int.Parse(text8.text) == 9)
            {
                text8.text = 0 + "";
            }
            else
            {
                text8.text = (int.Parse(text8.text) + 1) + "";
            }
        }
        // The answer is checked after every press, even one on a button beyond btnCount.
        check();
    }
    void check()
    {
        // Only the branch equal to btnCount is tested, so digits beyond that count never affect
        // the result.
        if (btnCount == 1)
        {
            if (text1.text == a1)
            {
                success();
                return;
            }
        }
        else if (btnCount == 2)
        {
            if (text1.text == a1 && text2.text == a2)
            {
                success();
                return;
            }
        }
        else if (btnCount == 3)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3)
            {
                success();
                return;
            }
        }
        else if (btnCount == 4)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4)
            {
                success();
                return;
            }
        }
        else if (btnCount == 5)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5)
            {
                success();
                return;
            }
        }
        else if (btnCount == 6)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5 && text6.text == a6)
            {
                success();
                return;
            }
        }
        else if (btnCount == 7)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5 && text6.text == a6 && text7.text == a7)
            {
                success();
                return;
            }
        }
        else if (btnCount == 8)
        {
            if (text1.text == a1 && text2.text == a2 && text3.text == a3 && text4.text == a4 && text5.text == a5 && text6.text == a6 && text7.text == a7 && text8.text == a8)
            {
                success();
                return;
            }
        }

    }

    void success()
    {
        // When GetCanOp refuses, isOver stays false, so the lock keeps accepting presses and
        // checks again on the next one.
        if (!GetCanOp())
        {
            print(1212);
            return;
        }
        onOpen();
        // isOver is set after onOpen, and from then on Click returns before playing the sound or
        // changing any digit.
        isOver = true;
    }
}
