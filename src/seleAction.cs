/*
 * Shows a choice through GameManager.showSele. The openGuizi callback then points slot 0 of the
 * inherited finish list at the object for the chosen option and calls onOpen when GetCanOp allows
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class seleAction : baseGuizi
{
    public int seleA_int;
    public int seleB_int;
    public int seleC_int;
    public int seleD_int;

    public int SeleID;


    public GameObject seleA;
    public GameObject seleB;
    public GameObject seleC;
    public GameObject seleD;

    /// <summary>
    /// 几个sele
    /// </summary>
    public int seleNumb;


    protected override void OnEnable()
    {
        base.OnEnable();

        // A fresh one-slot array on each enable gives openGuizi slot 0 to write; an index outside
        // 1–4 leaves it null.
        完成后要打开的物体列表 = new GameObject[1];
        GameManager.GetInstance().showSele(SeleID, openGuizi, seleNumb);
    }

    void openGuizi(int index)
    {
        print("sele --" + index);
        if (index == 1)
        {
            if (seleA_int != 0)
            {
                // A nonzero option number sets a PlayerPrefs flag: seleA_int 5 sets "valueKey5" to
                // 1.
                PlayerPrefs.SetInt("valueKey" + seleA_int, 1);
            }
            完成后要打开的物体列表[0] = seleA;
        }
        else if (index == 2)
        {
            if (seleB_int != 0)
            {
                PlayerPrefs.SetInt("valueKey" + seleB_int, 1);
            }
            完成后要打开的物体列表[0] = seleB;
        }
        else if (index == 3)
        {
            if (seleC_int != 0)
            {
                PlayerPrefs.SetInt("valueKey" + seleC_int, 1);
            }
            完成后要打开的物体列表[0] = seleC;
        }
        else if (index == 4)
        {
            if (seleD_int != 0)
            {
                PlayerPrefs.SetInt("valueKey" + seleD_int, 1);
            }
            完成后要打开的物体列表[0] = seleD;
        }
        if (GetCanOp())
        {
            onOpen();
        }
    }
}
