/*
 * Types a text from otherInfo into this object's Text with DOText and calls onOpen when that tween
 * is killed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Text.RegularExpressions;

public class readText : baseGuizi
{
    /// <summary>
    /// 物体可对话中得id
    /// </summary>
    public int TextID_ByOther;


    public float speed;

    Text talkText;

    Tweener ter;

    protected override void OnEnable()
    {
        base.OnEnable();
        talkText = transform.GetComponent<Text>();
        string txt = otherInfo.getInfo(TextID_ByOther);
        int length = txt.Length;

        int colorTagCount= 0;
        colorTagCount += Regex.Matches(txt, "<color=#").Count;
        // Typing time is txt.Length, minus 23 per "<color=#" match, minus each listed punctuation
        // mark, all times speed. For example, 30 characters with one tag and two commas give 30 −
        // 23 − 2 = 5, which at speed 0.1 is 0.5 s.
        length -= 23 * colorTagCount;

        int punctuationCount = 0;
        string[] marks = new string[] { ",", "，", "。", "！", "？" };
        for (int i = 0; i < marks.Length; i++)
        {
            punctuationCount += Regex.Matches(txt, marks[i]).Count;
        }
        length-= punctuationCount;

        float showTime = length * speed;

        talkText.text = "";
        // Killing the previous tween also runs its OnKill, so onOpen fires for it before the new
        // text starts.
        if (ter != null)
        {
            ter.Kill(false);
        }
        ter = talkText.DOText(txt, showTime).OnKill(() =>
        {
            onOpen();
        });
    }


    void Update()
    {

    }
}
