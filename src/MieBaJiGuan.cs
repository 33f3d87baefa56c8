/*
 * Runs a swap puzzle over the btns rows, where each button shows exactly one active child, and
 * replays a three-body scene after every change. The first click marks a button with showItem. A
 * second click exchanges which child index the two buttons show. GOGO then clears the d1–d3
 * markers, gives man1–man3 fresh clones of tr1–tr3 and re-initialises each MieBa. Check finishes
 * only when all three markers are active at once and GetCanOp allows it.
 */
using DG.Tweening;
using UnityEngine;

public class MieBaJiGuan : baseGuizi
{
    public Transform[] btns;
    /// <summary>
    /// Button picked by the first click; null means no pick is pending, and BntClick resets it to
    /// null after every swap.
    /// </summary>
    public Transform selectBtn;
    /// <summary>
    /// go1–go3 hold the current clones of tr1–tr3; GOGO destroys and replaces them on each run.
    /// </summary>
    public GameObject go1, go2, go3, man1, man2, man3;
    public GameObject tr1, tr2, tr3;
    public GameObject d1, d2, d3;
    public Transform showItem;
    /// <summary>
    /// One-based start child per button, read by Init; it needs at least btns.Length entries, each
    /// from 1 to that button's child count. Example: 3 activates child 2.
    /// </summary>
    public int[] Startindexs;
   
    void OnEnable()
    {
        // The markers are cleared at once, while Init, with its button reset and GOGO replay,
        // follows 0.1 s later.
        Invoke("Init",0.1f);
        DInit();
    }
    void Start()
    {    
    }

    void Init()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            for (int j = 0; j < btns[i].childCount; j++)
            {
                btns[i].GetChild(j).gameObject.SetActive(false);
            }
           btns[i].GetChild(Startindexs[i]-1).gameObject.SetActive(true);
        }
        GOGO();
    }
    public void BntClick(int index) 
    {
        if (selectBtn == null)
        {
            selectBtn = btns[index];
            showSele();
        }
        else
        {
            int a=0, b=0;
            for (int i = 0; i < selectBtn.childCount; i++)
            {
               if(selectBtn.GetChild(i).gameObject.activeSelf)
                 {
                    a = i;
                    break;
                }
            }
            for (int i = 0; i < btns[index].childCount; i++)
            {
                if (btns[index].GetChild(i).gameObject.activeSelf)
                {
                    b = i;
                    break;
                }
            }
          
            // Swaps the indices: the picked button now shows b and the clicked one shows a.
            // Clicking the picked button again gives a equal to b, so nothing changes, but the
            // replay still runs.
            selectBtn.GetChild(a).gameObject.SetActive(false);
           
            selectBtn.GetChild(b).gameObject.SetActive(true);

            btns[index].GetChild(b).gameObject.SetActive(false);

            btns[index].GetChild(a).gameObject.SetActive(true);
            heidShow();
            selectBtn = null;
            GOGO();
        }

    }

    void showSele() 
    {
        showItem.localPosition = selectBtn.localPosition;
        showItem.gameObject.SetActive(true);
    }
    void heidShow() 
    {
        showItem.gameObject.SetActive(false);
    }
    public void GOGO() 
    {
        DInit();
        man1.GetComponent<Rigidbody2D>().simulated = true;
        man2.GetComponent<Rigidbody2D>().simulated = true;
        man3.GetComponent<Rigidbody2D>().simulated = true;
        // A man is moved back to its parent's origin only when go1, go2 or go3 still refers to a
        // live clone.
        if (go1)
        {
            Destroy(go1.gameObject);
            man1.transform.localPosition = Vector3.zero;
        }
        if (go2)
        {
            Destroy(go2.gameObject);
            man2.transform.localPosition = Vector3.zero;
        }
        if (go3)
        {
            Destroy(go3.gameObject);
            man3.transform.localPosition = Vector3.zero;
        }
        go1 = Instantiate(tr1, man1.transform);
        go2 = Instantiate(tr2, man2.transform);
        go3 = Instantiate(tr3, man3.transform);
        man1.GetComponent<MieBa>().Init();
        man2.GetComponent<MieBa>().Init();
        man3.GetComponent<MieBa>().Init();
    }
    public void Check() 
    {
        if (d1.activeSelf&& d2.activeSelf&& d3.activeSelf) 
        {
            if (GetCanOp()) {
                // Each DOScale(1, 0.2) step paces the width changes: the trail goes 0.05, 0.15,
                // 0.05, 0.15 over about 0.6 s before onOpen.
                go1.GetComponent<TrailRenderer>().startWidth = 0.05f;
                go1.GetComponent<TrailRenderer>().endWidth = 0.05f;
                go1.transform.DOScale(1,0.2f).OnComplete(()=> 
                {
                    go1.GetComponent<TrailRenderer>().startWidth = 0.15f;
                    go1.GetComponent<TrailRenderer>().endWidth = 0.15f;
                    go1.transform.DOScale(1, 0.2f).OnComplete(() =>
                    {
                        go1.GetComponent<TrailRenderer>().startWidth = 0.05f;
                        go1.GetComponent<TrailRenderer>().endWidth = 0.05f;
                        go1.transform.DOScale(1, 0.2f).OnComplete(() =>
                        {
                            go1.GetComponent<TrailRenderer>().startWidth = 0.15f;
                            go1.GetComponent<TrailRenderer>().endWidth = 0.15f;
                            onOpen();
                        });
                    });
                });

            }
        }
    }
    public void DInit() 
    {
        d1.SetActive(false);
        d2.SetActive(false);
        d3.SetActive(false);
    }
}
