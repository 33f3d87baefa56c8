/*
 * Lights the children in the order of their names, "1" first; each correct click fades that child
 * in, and the last one calls OtherCheck once its fade ends. OnEnable clears count and makes every
 * child transparent.
 */
using UnityEngine;
using DG.Tweening;

public class g11_dianliang : baseGuizi {
    int count;
    
	// Use this for initialization
	void Start () {
		for(int i = 0; i < this.transform.childCount; i++)
        {
            NewEventInterface.AddOnEvent(this.transform.GetChild(i), click);
        }
	}

    void OnEnable()
    {
        base.OnEnable();
        count = 0;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
        }
    }

    private void click(Transform go)
    {
        Debug.Log(count);
        // A child at or below count is already lit and is ignored. A wrong one resets everything:
        // with count 2, clicking "4" gives 3, which does not match, so all fade out.
        if(int.Parse(go.name) <= count)
        {
            return;
        }
        count++;
        Debug.Log(count);
        if (count.ToString().Equals(go.name))
        {
            Sequence _sequence = DOTween.Sequence();
            _sequence.Append(go.GetComponent<UnityEngine.UI.Image>().DOFade(1, 0.5f));
            if (count == this.transform.childCount)
            {
                _sequence.AppendCallback(OtherCheck);
            }
        }
        else
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().DOFade(0, 0.5f);
            }
            count = 0;
        }
    }
}
