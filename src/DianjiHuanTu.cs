/*
 * Each click hides all of gos and shows the next one, leaving out the last entry. With five
 * entries, index runs 0 to 3 and then back to 0. Clicks 99 to 101 show the last entry instead.
 */
using UnityEngine;

public class DianjiHuanTu : baseGuizi
{
    public GameObject[] gos;
    public int index;
    public int clickAmout;
    void Start()
    {

    }
    public void Click()
    {
        clickAmout++;
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].SetActive(false);
            // When gos has more than three entries, every click reaches this and calls onOpen.
            if (i == 3)
            {
                onOpen();
            }
        }
        if (clickAmout >= 99 && clickAmout <= 101 )
        {
            gos[gos.Length - 1].SetActive(true);
            return;
        }

     
       
        if (index + 1 <= gos.Length - 2)
        {
            index++;
        }
        else
        {
            index = 0;
        }
        gos[index].SetActive(true);
    }
}
