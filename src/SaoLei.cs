using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



/// <summary>
/// Toggle grid puzzle: a click on a button in btns flips the active state of its second child, then
/// the lit pattern is compared with three accepted answers. Enabling clears every button and lights
/// buttons 3, 8 and 9 as the starting pattern. A match with any answer calls onOpen when GetCanOp
/// allows.
/// </summary>
public class SaoLei : baseGuizi
{
    public List<Transform> btns;
    public List<Transform> rightBtn;

    public bool[] start;
    public bool[] ans;
    public bool[] ans2;
    public bool[] ans3;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < btns.Count; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], Click);
        }
    }

    


    void Click(Transform go)
    {
        Debug.Log(go.name + rightBtn.Contains(go));
        // Other transforms skip the toggle but still run Check.
        if (btns.Contains(go))
        {
            if (go.GetChild(1).gameObject.activeSelf)
            {
                go.GetChild(1).gameObject.SetActive(false);
                
            }
            else
            {
                go.GetChild(1).gameObject.SetActive(true);
                
            }
        }
        Check();
    }

    private void OnEnable()
    {
        base.OnEnable();
        Init();
    }

    void Init()
    {
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].GetChild(1).gameObject.SetActive(false);
        }
        // These indices need at least ten buttons.
        btns[3].GetChild(1).gameObject.SetActive(true);
        btns[8].GetChild(1).gameObject.SetActive(true);
        btns[9].GetChild(1).gameObject.SetActive(true);
    }

    void Awake()
    {
        base.Awake();
    }

   
    void Check()
    {
        if (che(ans)||che(ans2)||che(ans3))
        {
            if (GetCanOp())
            {
                onOpen();
            }
            Debug.Log("success");
        }
    }

    bool che(bool[] an)
    {
        // Compares index by index over btns, so each answer needs at least btns.Count entries; the
        // first mismatch returns false.
        for (int i = 0; i < btns.Count; i++)
        {
            if (btns[i].GetChild(1).gameObject.activeSelf != an[i])
            {
                Debug.Log("s");
                return false;
            }

        }
        return true;
    }
}
