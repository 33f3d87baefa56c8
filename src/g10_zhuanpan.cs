/*
 * Turns two overlapping six-slot dials in 60 degree steps. Each dial's children are named by their
 * slot number, and the two shared pieces in slots "1" and "2" sit on whichever dial currently
 * holds six children, so a click first moves them onto the clicked dial. click renames the
 * children to their new slots and tweens the dial to rotateCount times 60 degrees, and control
 * blocks clicks until the tween's callback runs check. check reads the shared pieces' angles by
 * parenting them to checkTR, and calls OtherCheck when both are upright or both upside down.
 */
using UnityEngine;
using DG.Tweening;

public class g10_zhuanpan : baseGuizi {
    public Transform[] btns;
    public Transform[] shows;
    public Transform checkTR;
    /// <summary>
    /// Steps taken by each dial, cycling 0 to 5, so the target angle always stays within one turn.
    /// </summary>
    int[] rotateCount = new int[2];

    private bool control;

    // Use this for initialization
    void Start () {
        for (int i=0;i<btns.Length;i++)
        {
            NewEventInterface.AddOnEvent(btns[i], click, i);
        }
    }

    private void OnEnable ()
    {
        base.OnEnable();
    }

    private void click(Transform go, object[] obj)
    {
        if (control)
        {
            return;
        }
        control = true;
        int index = (int)obj[0];
        if (shows[index].childCount != 6)
        {
            if(index == 0)
            {
                shows[1].transform.Find("1").SetParent(shows[index]);
                shows[1].transform.Find("2").SetParent(shows[index]);
            }
            else
            {
                shows[0].transform.Find("1").SetParent(shows[index]);
                shows[0].transform.Find("2").SetParent(shows[index]);
            }
          
        }

        if(rotateCount[index] != 5)
        {
            rotateCount[index]++;
        }
        else
        {
            rotateCount[index] = 0;
        }

        
        for (int i = 0; i < shows[index].childCount; i++)
        {
            if (shows[index].GetChild(i).name.Equals("1"))
            {
                // Each child moves back one slot name, and the one in slot 1 wraps to 6: for
                // example, 3 becomes 2 and 1 becomes 6.
                shows[index].GetChild(i).name = "6";
            }
            else
            {
                shows[index].GetChild(i).name = (int.Parse(shows[index].GetChild(i).name) - 1).ToString();
            }
        }

        Sequence _sequence = DOTween.Sequence();
        // Dial 0 turns to positive angles and dial 1 to negative ones, so they rotate in opposite
        // directions.
        if(index == 0)
        {
            _sequence.Append(shows[index].DOLocalRotate(new Vector3(0, 0, rotateCount[index] * 60), 0.5f));
        }
        else
        {
            _sequence.Append(shows[index].DOLocalRotate(new Vector3(0, 0, rotateCount[index] * -60), 0.5f));
        }
        _sequence.AppendCallback(delegate {
            check();
            control = false;
        });
    }

    private void check()
    {
        for(int i=0;i<shows.Length;i++)
        {
            if(shows[i].childCount == 6)
            {
                Transform tr1 = shows[i].transform.Find("1");
                Transform tr2 = shows[i].transform.Find("2");
                // SetParent keeps world rotation by default, so the local angles read next are
                // relative to checkTR; the pieces are put back afterwards.
                tr1.SetParent(checkTR);
                tr2.SetParent(checkTR);
                Debug.Log((int)tr1.GetComponent<RectTransform>().localEulerAngles.z + "," + (int)tr2.GetComponent<RectTransform>().localEulerAngles.z);
                if(tr1.childCount == 1 && tr2.childCount == 1)
                {
                    // Angles are rounded to whole degrees, so values such as 179.99 and 359.99
                    // count as 180 and 0.
                    if((Mathf.RoundToInt(tr1.GetComponent<RectTransform>().localEulerAngles.z) % 360) == 0 && (Mathf.RoundToInt(tr2.GetComponent<RectTransform>().localEulerAngles.z) % 360) == 0|| (Mathf.RoundToInt(tr1.GetComponent<RectTransform>().localEulerAngles.z) % 360) == 180 && (Mathf.RoundToInt(tr2.GetComponent<RectTransform>().localEulerAngles.z) % 360) == 180)
                    {
                        OtherCheck();                        
                    }
                }
                tr1.SetParent(shows[i]);
                tr2.SetParent(shows[i]);
            }
        }
    }

}
