/*
 * Runs a two-cup water puzzle. The player places one of two cups on a spot, then pours water into
 * it from a selected cup, with capacities of 5 and 9 units. opIndex records which cup is placed:
 * -1 for none, 0 or 1 for a cup. Both water levels are kept through SetOtherInfo/GetOtherInfo, so
 * they persist across visits. Click sends the put target to placing or pouring depending on
 * opIndex, and the get target returns the placed cup to the inventory. updataShuiWei redraws the
 * visuals from the stored values after each change.
 */
using UnityEngine;
using DG.Tweening;

public class g2_s1_guizi4_lb : baseGuizi
{
    /// <summary>
    /// One cup image per cup index; only the placed cup's image is shown.
    /// </summary>
    public Transform[] lianbeis;
    /// <summary>
    /// One marker group per cup; its child k - 1 is the marker shown for a level of k, and no child
    /// is shown at level 0.
    /// </summary>
    public Transform[] shuiWeis;
    public GameObject anim1;
    public GameObject anim2;
    public Transform putClick;
    public Transform GetClick;
    public Transform pushWaterClick;

    public Transform item1;
    public Transform item2;

    /// <summary>
    /// An item is accepted when its name occurs as a substring of this comma-joined string.
    /// </summary>
    string useList = "g2_s1_lianbei1,g2_s1_lianbei2";

    /// <summary>
    /// -1 when no cup is placed, 0 for the first cup and 1 for the second; also stored under
    /// "g2_s1_lianbei_opIndex" so a placed cup is restored on the next Start.
    /// </summary>
    private int opIndex;

    void Start()
    {
        NewEventInterface.AddOnEvent(putClick, Click);
        NewEventInterface.AddOnEvent(GetClick, Click);
        NewEventInterface.AddOnEvent(pushWaterClick, Click);
        // Missing storage yields "-1", so a first visit starts with nothing placed.
        opIndex = int.Parse( GetOtherInfo("g2_s1_lianbei_opIndex", "-1", -1, -1));
        print(opIndex);
        updataShuiWei();
    }
    protected override void OnEnable()
    {
        base.OnEnable();

    }
    protected override void Awake()
    {
        base.Awake();
    }

    void Click(Transform tr)
    {
        if (tr == putClick)
        {
            if (opIndex == -1)
            {
                putItem();
            }
            else    //倒水操作
            {
                changeWater();
            }
        }
        else if (tr == GetClick)
        {
            if (opIndex == -1)
            {
                // Nothing placed means nothing to take back.
                return;
            }
            if (opIndex == 0)
            {
                gameSceneManager.instance.getItem(item1, "g2_s1_lianbei1", 1);
            }
            else if (opIndex == 1)
            {
                gameSceneManager.instance.getItem(item2, "g2_s1_lianbei2", 1);
            }

            // Clearing both the field and the stored value before the redraw leaves every cup
            // image and marker hidden.
            opIndex = -1;
            SetOtherInfo("g2_s1_lianbei_opIndex", "-1", -1, -1);
            GetClick.gameObject.SetActive(false);
            updataShuiWei();
        }

    }

    
    void putItem()
    {
        GameObject curItem = gameSceneManager.instance.GetSelectOBJ();
        if (curItem != null && useList.Contains(curItem.name))
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

            //道具clone
            Transform itemClone = curItem.transform.Find("daoju");
            // A copy of the selected item's "daoju" child is moved under the UI root, keeping its
            // world position, so it can fly over the scene.
            Transform ItemClone = Instantiate<Transform>(itemClone, itemClone.position, itemClone.rotation, itemClone.parent);
            ItemClone.SetParent(uiManager.instance.transform, true);

            // Any other accepted name counts as the second cup.
            if (curItem.name == "g2_s1_lianbei1")
            {
                opIndex = 0;
                SetOtherInfo("g2_s1_lianbei_opIndex", "0", -1, -1);
            }
            else
            {
                opIndex = 1;
                SetOtherInfo("g2_s1_lianbei_opIndex", "1", -1, -1);
            }
            //动画放道具
            ItemClone.DOMove(putClick.position, 0.5f).OnKill(() =>
            {
                GetClick.gameObject.SetActive(true);
                updataShuiWei();
                DestroyObject(ItemClone.gameObject);
            });
            // The inventory item is used up right away, without waiting for the 0.5 s tween.
            gameSceneManager.instance.useItem(curItem.name, true);
        }
    }


    void changeWater()
    {
        GameObject curItem = gameSceneManager.instance.GetSelectOBJ();

        if (curItem != null && useList.Contains(curItem.name))
        {
            // When the topmost marker of the placed cup is already shown, the cup is treated as
            // full and the pour is ignored.
            if (shuiWeis[opIndex].GetChild(shuiWeis[opIndex].childCount-1).gameObject.activeSelf)
            {
                return;
            }
            // Hidden while pouring; the delayed updataShuiWei shows it again, and an empty source
            // cup restores it at once.
            GetClick.gameObject.SetActive(false);
            int lb1 = int.Parse(GetOtherInfo("g2_s1_lianbei1", "0", -1, -1));
            int lb2 = int.Parse(GetOtherInfo("g2_s1_lianbei2", "0", -1, -1));
            if (opIndex == 0)
            {
                // Pours the second cup into the first, which holds 5. Example: lb1 = 3, lb2 = 4
                // gives cap 2 and calc 2, so lb1 = 5 and lb2 = 2. With lb2 = 1, calc is -1, so lb1
                // = 4 and lb2 = 0.
                int cap = 5 - lb1;
                int calc = lb2 - cap;
                if (lb2 <= 0)
                {
                    GetClick.gameObject.SetActive(true);
                    return;
                }

                if (calc <= 0)
                {
                    lb1 += lb2;
                    lb2 = 0;
                }
                else
                {
                    lb1 = 5;
                    lb2 = calc;

                }
                anim1.gameObject.SetActive(true);
                // The markers are redrawn one second after the pour animation is switched on.
                timerManager.GetInstance().addTimer(1, delegate (int timerID, object userData)
                {
                    updataShuiWei();
                });
            }
            else if (opIndex == 1)
            {
                // Pours the first cup into the second, which holds 9. Example: lb2 = 7, lb1 = 5
                // gives cap 2 and calc 3, so lb2 = 9 and lb1 = 3.
                int cap = 9 - lb2;
                int calc = lb1 - cap;
                if (lb1 <= 0)
                {
                    GetClick.gameObject.SetActive(true);
                    return;
                }
                if (calc <= 0)
                {
                    lb2 += lb1;
                    lb1 = 0;
                }
                else
                {
                    lb2 = 9;
                    lb1 = calc;
                }
                anim2.gameObject.SetActive(true);
                timerManager.GetInstance().addTimer(1, delegate (int timerID, object userData)
                {
                    updataShuiWei();
                });
            }
            // The new levels are stored straight away, before the one-second timer fires, so the
            // delayed redraw reads them.
            SetOtherInfo("g2_s1_lianbei1", lb1 + "", -1, -1);
            SetOtherInfo("g2_s1_lianbei2", lb2 + "", -1, -1);
        }
    }

    /// <summary>
    /// Hides every cup and marker. If a cup is placed, it then shows that cup, the pick-up target
    /// and the single marker for that cup's stored level.
    /// </summary>
    void updataShuiWei()
    {
       
        heidArry(shuiWeis);
        heidArry(lianbeis);
        if (opIndex == -1)
        {
            return;
        }
        GetClick.gameObject.SetActive(true);
        int lb1 = int.Parse(GetOtherInfo("g2_s1_lianbei1", "0", -1, -1));
        int lb2 = int.Parse(GetOtherInfo("g2_s1_lianbei2", "0", -1, -1));

        shuiWeis[opIndex].gameObject.SetActive(true);
        lianbeis[opIndex].gameObject.SetActive(true);
        if (opIndex == 0)
        {
            if (lb1 != 0)
            {
                shuiWeis[opIndex].GetChild(lb1 - 1).gameObject.SetActive(true);
            }
        }
        else if (opIndex == 1)
        {
            if (lb2 != 0)
            {
                shuiWeis[opIndex].GetChild(lb2 - 1).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns the index of the first shown marker of the placed cup, or -1 when none is shown;
    /// needs opIndex to be 0 or 1.
    /// </summary>
    int GetLBShuiWei()
    {
        Transform curWeis = shuiWeis[opIndex];
        
        for (int i = 0; i < curWeis.childCount; i++)
        {
            if (curWeis.GetChild(i).gameObject.activeSelf)
            {
                return i;
            }
                
        }
        return -1;
    }

    /// <summary>
    /// Returns false as soon as any cup image is shown, true only when all are hidden.
    /// </summary>
    bool hasLB()
    {
        for (int i = 0; i < lianbeis.Length; i++)
        {
            if(lianbeis[i].gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }
    
    /// <summary>
    /// Hides each transform and its direct children; deeper descendants are left as they are.
    /// </summary>
    void heidArry(Transform[] trA)
    {
        for (int i = 0; i < trA.Length; i++)
        {
            Util.SetActive(trA[i], false);
            heidAllChild(trA[i]);
        }
    }

    void heidAllChild(Transform tr)
    {
        for (int i = 0; i < tr.childCount; i++)
        {
            Util.SetActive(tr.GetChild(i), false);
        }
    }
}
