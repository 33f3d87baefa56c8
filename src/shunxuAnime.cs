/*
 * A sequence puzzle in which each button press flashes the image under shows that has the same
 * name and appends the button's name to a running string. Once that string contains answer,
 * OtherCheck runs if GetCanOp allows; otherwise the string is cleared.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class shunxuAnime : baseGuizi
{
    public Transform[] btns;
    public Transform shows;
    public string answer;
    private string value;
    public float animeTime=0.2f;
    public bool 动画效果时能否点击;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click);
        }
    }
    void click(Transform go)
    {
        // When 动画效果时能否点击 is false, every button is hidden during the flash and shown again in the
        // callback, so presses can't overlap.
        if (!动画效果时能否点击)
        {
            for (int i = 0; i < btns.Length; i++)
            {
                btns[i].gameObject.SetActive(false); 
            }
        }
        Image images = shows.Find(go.name).GetComponent<Image>();
        Sequence pSequence = DOTween.Sequence();
        pSequence.Append(images.DOFade(1, animeTime));
        pSequence.Append(images.DOFade(0, animeTime));
        pSequence.AppendCallback(()=> {
            value += go.name;
            if (!动画效果时能否点击)
            {
                for (int i = 0; i < btns.Length; i++)
                {
                    btns[i].gameObject.SetActive(true);
                }
            }
            // The test uses Contains, not Equals, so wrong presses before the right run still
            // pass: answer 213 with presses 1, 2, 1, 3 gives 1213, which matches.
            if (value.Contains(answer)&&!GetCanOp())
            {
                value = "";
            }
            else if (value.Contains(answer) && GetCanOp())
            {
                OtherCheck();
            }
        });
    }
}
