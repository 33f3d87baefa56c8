/*
 * Requires the buttons to be tapped in the order of their names, starting with "1". A right tap
 * slides the button from its start position to its end position and hides it. A wrong tap sends
 * every button back to its start and begins again. OtherCheck runs after the last button's slide,
 * and OnEnable snaps every button to its start and clears the count.
 */
using DG.Tweening;
using UnityEngine;

public class g5_mensuo : baseGuizi {
    public Transform[] btns;
    public float[] endX;
    public float[] endY;
    public float[] startX;
    public float[] startY;
    int count;
    bool control;
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].gameObject.SetActive(true);
            btns[i].GetComponent<RectTransform>().localPosition = new Vector3(startX[i], startY[i]);
        }
        count = 0;
    }
    void click(Transform go, object[] obj)
    {
        if (control)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        int index = (int)obj[0];
        control = true;
        Sequence seq = DOTween.Sequence();
        // count is raised before the test, so it names the button expected now. With buttons "1",
        // "2" and "3", tapping "1" then "3" compares "3" with "2" and resets.
        count++;
        if (go.name.Equals(count.ToString()))
        {
            seq.Append(go.DOLocalMove(new Vector3(endX[index], endY[index]), 0.5f));
            seq.AppendCallback(() => {
                go.gameObject.SetActive(false);
                control = false;
            });
        }
        else
        {
            for (int i = 0; i < btns.Length; i++)
            {
                btns[i].gameObject.SetActive(true);
                btns[i].DOLocalMove(new Vector3(startX[i], startY[i]), 0.5f);
            }
            count = 0;
            // control is cleared at once, so taps are accepted while the buttons slide back.
            control = false;
            return;
        }
        // Runs after the hide callback, so OtherCheck follows the last slide.
        seq.AppendCallback(() => {
            if (count == btns.Length)
            {
                OtherCheck();
            }
        });
    }
}
