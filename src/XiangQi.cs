/*
 * Lets the player mark a button with the kk marker and then make a second click. Only button 60
 * followed by button 4 opens, and only when GetCanOp allows it; every other second click just
 * clears the mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class XiangQi : baseGuizi
{
    public Transform[] btns;

    public GameObject kk;

    public int selIndex;

    void Start()
    {
    }

    void OnEnable()
    {
        kk.SetActive(false);
        // 999 stands for no button marked.
        selIndex = 999;
    }

    public void BtnClick(int index)
    {
        if (kk.activeSelf)
        {
            kk.SetActive(false);

            // Any second click hides the marker first, so a wrong pair needs a fresh first click.
            if (selIndex == 60 && index == 4)
            {

                if (GetCanOp())
                {
                    print(1);
                    onOpen();
                }
                    

                selIndex = 999;
                return;
            }

            selIndex = 999;
        }
        else
        {
            kk.transform.position = btns[index].position;
            kk.SetActive(true);

            selIndex = index;
        }
    }
}
