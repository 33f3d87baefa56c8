/*
 * Counts pours into four slots. Clicking slot i while the selected object is "s1_chahu" adds one
 * to bs[i], shows anis[i] and blocks clicks for one second. The puzzle opens when the counts are
 * exactly 1, 2, 1 and 3.
 */
using UnityEngine;

public class DaoshuiChaTuo : baseGuizi
{
    public bool isCon = true;
    public int[] bs;
    public GameObject[] anis;
    void Start()
    {
        
    }
    private void OnEnable()
    {
        base.OnEnable();
        isCon = true;
      for(int i=0;i<anis.Length;i++)
        {
            anis[i].SetActive(false);
        }
      for(int i=0;i<bs.Length;i++)
        {
            bs[i] = 0;
        }
    }
    private void Awake()
    {
        base.Awake();
    }
    public void Click(int i)
    {
        if (!isCon)
        {
            return;
        }
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go == null)
        {
            return;
        }

        if (go.name == "s1_chahu")
        {
            isCon = false;
            Invoke("IsConTrue", 1f);
            bs[i]++;
            anis[i].SetActive(true);
            Check();
        }
    }
    public void Check()
    {
        if (!GetCanOp()) return;
        // Only the totals matter, not the order; a slot pushed past its target cannot match again
        // until OnEnable zeroes the counts.
        if (bs[0] == 1 && bs[1] == 2 && bs[2] == 1 && bs[3] == 3)
        {
            print(1);
            onOpen();
        }
    }
    public void IsConTrue()
    {
        isCon = true;
    }
}
