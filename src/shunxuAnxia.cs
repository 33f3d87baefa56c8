/*
 * An ordered-press puzzle in which each button lights its own indicator in shows once and appends
 * its name. When all indicators are lit, the joined names must equal answer and GetCanOp must hold
 * for OtherCheck to run; otherwise every indicator is cleared for a fresh attempt.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class shunxuAnxia : baseGuizi
{
    public Transform[] btns;
    public Transform[] shows;
    public string answer;
    string value="";
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
            shows[i].gameObject.SetActive(false);
        }
    }

    void click(Transform go, System.Object[] obj)
    {
        // The index registered in Start comes back as obj[0] and selects the button's indicator;
        // an indicator that is already lit ignores repeated presses.
        int i = (int)obj[0];
        if (shows[i].gameObject.activeSelf)
        {
            return;
        }
        value += go.name;
        shows[i].gameObject.SetActive(true);
        check();
    }

    void check()
    {
        for (int i = 0; i < shows.Length; i++)
        {
            if (!shows[i].gameObject.activeSelf)
            {
                return;
            }
        }
        if (value.Equals(answer)&&GetCanOp())
        {           
            OtherCheck();
        }
        else
        {           
            for (int i = 0; i < shows.Length; i++)
            {
                shows[i].gameObject.SetActive(false);
            }
            value = "";
        }
    }
}
