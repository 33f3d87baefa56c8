/*
 * Runs a puzzle of vertical sliders linked by bars. Each slider sits on a step that indexes posY,
 * and each bar covers a span of steps. Tapping a slider moves it one step, and the move ripples
 * outward through leftMove and rightMove. A bar is pushed along when a slider reaches one of its
 * ends, and the next slider is then clamped into that bar's span. Half a second later, check marks
 * the sliders that sit on their answer step and calls OtherCheck once all of them match.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class g12_huakuai : baseGuizi
{
    /// <summary>
    /// Holds each slider's travel direction, where true means the next tap moves it up. Start fills
    /// it with false, so a slider's first tap moves it down unless it sits at step 0.
    /// </summary>
    ArrayList isUp = new ArrayList();
    public Transform[] kuai;
    public Transform[] tiao;

    public float[] posY;
    public int[] answer;

    /// <summary>
    /// Holds the current step of each slider as an index into posY.
    /// </summary>
    int[] nowPos = new int[5];
    /// <summary>
    /// Holds each bar's span as two digits, lower step then upper step, so "25" covers steps 2 to
    /// 5. int.Parse reads one character for each end, so steps must stay within 0 to 9. The
    /// starting spans give bar lengths of 1, 3, 2 and 2, which are the lengths leftMove and
    /// rightMove set again when a bar is pushed down.
    /// </summary>
    string[] tiaoPos = new string[4];
    void Start()
    {
        for (int i = 0; i < kuai.Length; i++)
        {
            isUp.Add(false);
            NewEventInterface.AddOnEvent(kuai[i], click, i);
        }

        nowPos[0] = 4;
        nowPos[1] = 4;
        nowPos[2] = 4;
        nowPos[3] = 3;
        nowPos[4] = 4;

        tiaoPos[0] = "34";
        tiaoPos[1] = "25";
        tiaoPos[2] = "24";
        tiaoPos[3] = "24";
    }

    void click(Transform go, object[] obj)
    {
        int index = (int)obj[0];
        // Sliders 0 and 2 ignore taps; they move only when a bar pushes them.
        if (index == 0|| index == 2)
        {
            return;
        }
        // The direction flips at either end, so repeated taps sweep a slider up and down. With
        // five posY entries, a slider at step 4 turns and goes to 3, and one at step 0 turns and
        // goes to 1.
        if (nowPos[index] == 0)
        {
            isUp[index] = true;
        }
        else if (nowPos[index] == posY.Length - 1)
        {
            isUp[index] = false;
        }
        if ((bool)isUp[index])
        {
            nowPos[index]++;
        }
        else
        {
            nowPos[index]--;
        }
        go.DOLocalMoveY(posY[nowPos[index]], 0.5f);

        // The tapped slider pushes the bar on its left (index-1) and the bar on its right
        // (index); -1 or tiao.Length end the chain.
        leftMove(index - 1, true);
        // Worked from the starting state: tapping slider 3 moves it from step 3 to step 2. Bar 3
        // ("24") is pushed down but stays "24", and slider 4 at step 4 is clamped to 4. On the
        // left, slider 2 stays at 4, and bar 1 ("25") holds it inside its span, which ends the
        // chain.
        rightMove(index, true);

        // Runs check once the 0.5 s moves have played.
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.5f);
        seq.AppendCallback(check);
    }

    /// <summary>
    /// Walks the push leftward, alternating between bar i (isTiao true) and the slider to its left
    /// (isTiao false). It stops at index -1, or as soon as a piece needs no move.
    /// </summary>
    void leftMove(int i, bool isTiao)
    {
        if (isTiao)
        {
            if (i == -1)
            {
                return;
            }
            // Bar i is pushed by slider i+1. If that slider is at or above the bar's upper step,
            // the bar slides up and keeps its length: span "34" with the slider at 5 gives
            // 5-(4-3)=4, so the span becomes "45". The bar's Y tween always targets its upper
            // step.
            if (nowPos[i + 1] >= int.Parse(tiaoPos[i][1].ToString()))
            {
                tiao[i].DOLocalMoveY(posY[nowPos[i + 1]], 0.5f);
                tiaoPos[i] = (nowPos[i + 1] - (int.Parse(tiaoPos[i][1].ToString()) - int.Parse(tiaoPos[i][0].ToString()))).ToString() + nowPos[i + 1];
            }
            else if (nowPos[i + 1] <= int.Parse(tiaoPos[i][0].ToString()))
            {
                // If the slider is at or below the lower step, the lower end goes to the slider
                // and the upper end is rebuilt from that bar's fixed length. For example, span
                // "34" with the slider at 2 becomes "23".
                if (i == 0)
                {
                    tiao[i].DOLocalMoveY(posY[nowPos[i + 1] + 1], 0.5f);
                    tiaoPos[i] = nowPos[i + 1].ToString() + (nowPos[i + 1] + 1);
                }
                else if (i == 1)
                {
                    tiao[i].DOLocalMoveY(posY[nowPos[i + 1] + 3], 0.5f);
                    tiaoPos[i] = nowPos[i + 1].ToString() + (nowPos[i + 1] + 3);
                }
                else if (i == 2 || i == 3)
                {
                    tiao[i].DOLocalMoveY(posY[nowPos[i + 1] + 2], 0.5f);
                    tiaoPos[i] = nowPos[i + 1].ToString() + (nowPos[i + 1] + 2);
                }
            }
            else
            {
                // The slider is strictly inside the span, so the bar stays put and the chain ends
                // here.
                return;
            }
            leftMove(i, false);
        }
        else
        {
            if (i == -1)
            {
                return;
            }
            // Slider i is clamped into bar i's span: a slider at or past an end is set to that
            // end, then the bar to its left is tested. Landing exactly on an end also continues
            // the chain.
            if (nowPos[i] >= int.Parse(tiaoPos[i][1].ToString()))
            {
                kuai[i].DOLocalMoveY(posY[int.Parse(tiaoPos[i][1].ToString())], 0.5f);
                nowPos[i] = int.Parse(tiaoPos[i][1].ToString());
            }
            else if (nowPos[i] <= int.Parse(tiaoPos[i][0].ToString()))
            {
                kuai[i].DOLocalMoveY(posY[int.Parse(tiaoPos[i][0].ToString())], 0.5f);
                nowPos[i] = int.Parse(tiaoPos[i][0].ToString());
            }
            else
            {
                return;
            }
            leftMove(i - 1, true);
        }
    }

    /// <summary>
    /// Mirrors leftMove going right. Bar i is pushed by slider i on its left, then slider i+1 is
    /// clamped into bar i. In the slider branch that span is tiaoPos[i - 1], because the index has
    /// already advanced. The walk ends at tiao.Length or kuai.Length.
    /// </summary>
    void rightMove(int i, bool isTiao)
    {
        if (isTiao)
        {
            if (i == tiao.Length)
            {
                return;
            }
            if (nowPos[i] >= int.Parse(tiaoPos[i][1].ToString()))
            {
                tiao[i].DOLocalMoveY(posY[nowPos[i]], 0.5f);
                tiaoPos[i] = (nowPos[i] - (int.Parse(tiaoPos[i][1].ToString()) - int.Parse(tiaoPos[i][0].ToString()))).ToString() + (nowPos[i]);
            }
            else if (nowPos[i] <= int.Parse(tiaoPos[i][0].ToString()))
            {
                if (i == 0)
                {
                    tiao[i].DOLocalMoveY(posY[nowPos[i] + 1], 0.5f);
                    tiaoPos[i] = nowPos[i].ToString() + (nowPos[i] + 1);
                }
                else if (i == 1)
                {
                    tiao[i].DOLocalMoveY(posY[nowPos[i] + 3], 0.5f);
                    tiaoPos[i] = nowPos[i].ToString() + (nowPos[i] + 3);
                }
                else if (i == 2 || i == 3)
                {
                    tiao[i].DOLocalMoveY(posY[nowPos[i] + 2], 0.5f);
                    tiaoPos[i] = nowPos[i].ToString() + (nowPos[i] + 2);
                }
            }
            else
            {
                return;
            }
            rightMove(i + 1, false);
        }
        else
        {
            if (i == kuai.Length)
            {
                return;
            }
            if (nowPos[i] >= int.Parse(tiaoPos[i - 1][1].ToString()))
            {
                kuai[i].DOLocalMoveY(posY[int.Parse(tiaoPos[i - 1][1].ToString())], 0.5f);
                nowPos[i] = int.Parse(tiaoPos[i - 1][1].ToString());
            }
            else if (nowPos[i] <= int.Parse(tiaoPos[i - 1][0].ToString()))
            {
                kuai[i].DOLocalMoveY(posY[int.Parse(tiaoPos[i - 1][0].ToString())], 0.5f);
                nowPos[i] = int.Parse(tiaoPos[i - 1][0].ToString());
            }
            else
            {
                return;
            }
            rightMove(i, true);
        }


    }

    void check()
    {
        // Shows each slider's child 0 while it sits on its answer step, so partial progress is
        // visible.
        for (int i = 0; i < answer.Length; i++)
        {
            if (nowPos[i] == answer[i])
            {
                kuai[i].GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                kuai[i].GetChild(0).gameObject.SetActive(false);
            }
        }


        // OtherCheck runs only when every slider covered by answer matches.
        for (int i = 0; i < answer.Length; i++)
        {
            if (nowPos[i] != answer[i])
            {
                return;
            }
        }
        OtherCheck();
    }

}
