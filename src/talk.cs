/*
 * Plays a dialogue script from talkInfos as speech bubbles. On activation the object moves under
 * Canvas_talk/Root and shows the first line, each click advances one line, and after the last line
 * the bubbles shrink away and OtherCheck runs. Lines have the form "speaker|text": speaker 1 types
 * the text into the me bubble, and any other speaker pops up the bubble named other{speaker} with
 * its font shrunk to fit. showControl blocks clicks until the current animation's last callback
 * clears it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class talk : baseGuizi
{

    public int talkID;
    ArrayList talkList;
    int count;
    bool showControl;
    bool isinit=false;

    /// <summary>
    /// Seconds per character for the typing effect in the me bubble.
    /// </summary>
    float showSpeed = 0.1f;

    /// <summary>
    /// The script is fetched on the first click only and kept for later activations.
    /// </summary>
    bool isStart = true;

    Transform parent;

    void Start()
    {

        NewEventInterface.AddOnEvent(transform, click);

        OnEnable();
    }

    /// <summary>
    /// isinit stops a second run in the same activation, because Start calls OnEnable again after
    /// Unity's own call. Each run resets count to 0, hides every child, remembers the parent, moves
    /// the object to the talk canvas at scale 1, and then shows the first line.
    /// </summary>
    private void OnEnable()
    {
        if (isinit)
        {
            return;
        }
        base.OnEnable();
        count = 0;
        foreach (Transform item in transform)
        {
            item.gameObject.SetActive(false);
        }
        parent = transform.parent;
        transform.SetParent(GameObject.Find("Canvas_talk/Root").transform);
        transform.position = GameObject.Find("Canvas_talk/Root").transform.position;
        transform.localScale = new Vector3(1, 1, 1);
        click(transform);
        isinit = true;
    }

    /// <summary>
    /// Clearing isinit lets the next activation replay from the first line; the object goes back to
    /// the parent saved in OnEnable.
    /// </summary>
    private void OnDisable()
    {
        isinit = false;
        transform.SetParent(parent);
    }

    void click(Transform tr)
    {
        if (isStart)
        {
            talkList = talkInfos.getTalkList(talkID);
            isStart = false;
        }
        if (showControl)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (count < talkList.Count)
        {
            showControl = true;
            string str = (string)talkList[count];
            count++;
            string[] strs = str.Split('|');
            Sequence pSequence = DOTween.Sequence();
            // For speaker 1, visible other bubbles shrink out one after another over 0.2 s each,
            // and then the me bubble is shown with empty text.
            if (strs[0].Equals("1"))//main
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).gameObject.activeSelf && transform.GetChild(i).name.Contains("other"))
                    {                        
                        int index = i;
                        pSequence.Append(transform.GetChild(i).DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack));
                        pSequence.AppendCallback(()=> {
                            transform.GetChild(index).gameObject.SetActive(false);
                        });
                    }
                }
                pSequence.AppendCallback(() =>
                 {
                     transform.Find("me").gameObject.SetActive(true);                     
                     transform.Find("me").Find("Text").GetComponent<Text>().text = "";
                 });
                // Typing time is length × showSpeed; text containing </color> uses length − 23, so
                // 43 characters give (43 − 23) × 0.1 = 2 s.
                if (strs[1].Contains("</color>"))
                {
                    pSequence.Append(transform.Find("me").Find("Text").GetComponent<Text>().DOText(strs[1], (strs[1].Length- 23) * showSpeed).SetEase(Ease.Linear));
                }
                else
                {
                    pSequence.Append(transform.Find("me").Find("Text").GetComponent<Text>().DOText(strs[1], strs[1].Length * showSpeed).SetEase(Ease.Linear));
                }                
                pSequence.AppendCallback(() =>
                 {
                     showControl = false;
                 });
            }
            else//other
            {
                // For any other speaker, visible other bubbles shrink out in sequence while every
                // other child, including me, is hidden at once.
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).gameObject.activeSelf && transform.GetChild(i).name.Contains("other"))
                    {
                        int index = i;
                        pSequence.Append(transform.GetChild(i).DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack));
                        pSequence.AppendCallback(() =>
                        {
                            transform.GetChild(index).gameObject.SetActive(false);
                        });
                    }
                    else
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                // The bubble must exist as a child named other followed by the speaker field, for
                // example other2.
                Transform otherBubble = transform.Find("other"+strs[0]);
                otherBubble.gameObject.SetActive(true);
                Text tex = otherBubble.Find("Text").GetComponent<Text>();
                tex.text = strs[1];
                // The font starts at 26 and drops one point until isFull reports that the text
                // fits, then two more points if any drop happened, so text that fits at 22 ends at
                // 20.
                tex.fontSize = 26;
                bool shrank = false;
                while (isFull(tex,strs[1]))
                {
                    tex.fontSize -= 1;
                    shrank = true;
                }
                if (shrank)
                {
                    tex.fontSize -= 2;
                }
                // The bubble starts from scale 0 so that the 0.3 s OutBack pop-in plays, and it
                // runs after the shrink-outs queued above.
                if (otherBubble.localScale.x != 0)
                {
                    otherBubble.localScale = Vector3.zero;
                }
                pSequence.Append(otherBubble.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack));
                pSequence.AppendCallback(() =>
                {
                    showControl = false;
                });
            }
        }
        else
        {            
            // Past the last line, the remaining other bubbles shrink away and OtherCheck runs
            // after them.
            Sequence pSequence = DOTween.Sequence();
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf && transform.GetChild(i).name.Contains("other"))
                {
                    int index = i;
                    pSequence.Append(transform.GetChild(i).DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack));
                    pSequence.AppendCallback(() =>
                    {
                        transform.GetChild(index).gameObject.SetActive(false);
                    });
                }
            }
            pSequence.AppendCallback(()=> {
                OtherCheck();
            });
        }

    }

    /// <summary>
    /// Lays the text out with the Text component's own settings and rect size; fewer visible
    /// characters than the string length means the text overflows.
    /// </summary>
    bool isFull(UnityEngine.UI.Text tr,string value)
    {
        var generator = new TextGenerator();
        RectTransform rectTransform = tr.GetComponent<RectTransform>();
        TextGenerationSettings settings = tr.GetGenerationSettings(rectTransform.rect.size);
        generator.Populate(value, settings);
        int characterCountVisible = generator.characterCountVisible;
        if (value.Length > characterCountVisible)
        {
            return true;
        }
        return false;
    }

}
