/*
 * A clock puzzle where each button in tras turns 90 degrees when clicked. Buttons "3" and "1" step
 * the hand sz forward and back, and "2" and "5" step fz, each over twelve 30-degree positions.
 * OnEnable sets everything back to zero, and the lock opens when the positions equal fzans and
 * szans.
 */
using DG.Tweening;
using UnityEngine;

public class MaoJiGuan : baseGuizi
{
    public Transform[] tras;
    public Transform fz;
    public Transform sz;
    public int fzindex;
    public int szindex;
    public int fzans;
    public int szans;
    void Start()
    {
        for (int i = 0; i < tras.Length; i++)
        {
            NewEventInterface.AddOnEvent(tras[i], Click, "ButtononClick");
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < tras.Length; i++)
        {
            // A zero-length tween sets the angle at once.
            tras[i].DOLocalRotate(new Vector3(0, 0, 0), 0);
        }
        fzindex = 0;
        szindex = 0;
        sz.DOLocalRotate(new Vector3(0, 0, 0), 0);
        fz.DOLocalRotate(new Vector3(0, 0, 0), 0);
    }
    void Click(Transform tr)
    {
        // Rotate adds 90 degrees to the current angle each time, while the hands are set from
        // their index.
        tr.Rotate(new Vector3(0, 0, 90));
        if (tr.name == "3")
        {
            // Index 11 steps forward to 0, keeping it within 0 to 11.
            if (szindex == 11)
            {
                szindex = 0;
            }
            else
            {
                szindex++;
            }
            sz.DOLocalRotate(new Vector3(0, 0, szindex * 30), 0);
        }
        else if (tr.name == "5")
        {
            fzindex--;

            // Stepping back from 0 wraps to 11, so the hand goes to 330 degrees.
            if (fzindex == -1)
            {
                fzindex = 11;
            }
            fz.DOLocalRotate(new Vector3(0, 0, fzindex * 30), 0);
        }
        else if (tr.name == "1")
        {
            szindex--;

            if (szindex == -1)
            {
                szindex = 11;
            }
            sz.DOLocalRotate(new Vector3(0, 0, szindex * 30), 0);
        }
        else if (tr.name == "2")
        {
            if (fzindex == 11)
            {
                fzindex = 0;
            }
            else
            {
                fzindex++;
            }
            fz.DOLocalRotate(new Vector3(0, 0, fzindex * 30), 0);
        }
        Check();
    }
    public void Check()
    {

        if (fzindex != fzans)
        {
            return;
        }
        if (szindex != szans)
        {
            return;
        }
        print(1);
        if (!GetCanOp()) return;
        onOpen();
    }
}
