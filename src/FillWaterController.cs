/*
 * Acts as a water source: Fill fills a selected empty or half container to full, and Pour empties
 * a selected full or half one. The shampoo bottle is tested before the can, a match starts an
 * animation copy and the After coroutine, and isFilling blocks new calls until it ends. After
 * consumes the selected item, updates the CanScript or ShampooScript singleton, hands back the
 * resulting item through the matching item transform, then shows returnBtn again after 0.7
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;


public class FillWaterController : MonoBehaviour {

    public GameObject CanFill;
    public GameObject CanPour;
    public GameObject ShampooFill;
    public GameObject ShampooPour;
    public GameObject click;

    private GameObject temp;

    private GameObject seleOBJ;


    public Transform GetItem;


    public Transform item1;
    public Transform item2;
    public Transform item3;
    public Transform item4;

    private bool isFilling;

    public GameObject returnBtn;

    public void Fill()
    {
        if (isFilling)
        {
            return;
        }
        isFilling = true;
        seleOBJ = gameSceneManager.instance.GetSelectOBJ();
        if(seleOBJ != null)
        {
            if (seleOBJ.name == "g2_s10_EmptyShampooBottle" || seleOBJ.name == "g2_s10_HalfShampooBottle")
            {
                temp = Instantiate(ShampooFill, transform.parent);
                temp.SetActive(true);

                StartCoroutine(After(1.3f, 0));
                return;
            }
        }

        if (seleOBJ != null)
        {
            if (seleOBJ.name == "g2_s10_EmptyCan" || seleOBJ.name == "g2_s10_HalfCan")
            {
                temp = Instantiate(CanFill, transform.parent);
                temp.SetActive(true);

                StartCoroutine(After(1.3f, 1));
                return;
            }
        }

        // Nothing suitable is selected, so the lock is released at once.
        isFilling = false;
    }

    public void Pour ()
    {
        if (isFilling)
        {
            return;
        }
        isFilling = true;
        seleOBJ = gameSceneManager.instance.GetSelectOBJ();
        if (seleOBJ != null)
        {
            if (seleOBJ.name == "g2_s10_FullShampooBottle" || seleOBJ.name == "g2_s10_HalfShampooBottle")
            {
                temp = Instantiate(ShampooPour, transform.parent);
                temp.SetActive(true);

                StartCoroutine(After(1.6f, 2));
                return;
            }
        }

        if (seleOBJ != null)
        {
            if (seleOBJ.name == "g2_s10_FullCan" || seleOBJ.name == "g2_s10_HalfCan")
            {
                temp = Instantiate(CanPour, transform.parent);
                temp.SetActive(true);

                StartCoroutine(After(1.6f, 3));
                return;
            }
        }
        isFilling = false;
    }

    IEnumerator After(float time, int type)
    {
       
        // The return button stays hidden for the whole animation and the pause after it.
        returnBtn.SetActive(false);
        yield return new WaitForSeconds(time);
        temp.SetActive(false);
        Destroy(temp);

        // seleOBJ is still the object selected at the click, because isFilling stops Fill and Pour
        // from replacing it during the wait.
        gameSceneManager.instance.useItem(seleOBJ.name,true);

        string res = "";
        // type comes from the caller: 0 and 1 fill the bottle and can after a 1.3 second
        // animation, 2 and 3 empty them after 1.6 seconds.
        switch (type)
        {
            case 0:
                //填充泡沫水
                ShampooScript.Instance.FillToFull();
                res = "g2_s10_FullShampooBottle";
                break;
            case 1:
                //填充矿泉水
                CanScript.Instance.FillToFull();
                res = "g2_s10_FullCan";
                break;
            case 2:
                //倒出泡沫
                ShampooScript.Instance.Pour();
                res = "g2_s10_EmptyShampooBottle";
                break;
            case 3:
                //倒出纯净水
                CanScript.Instance.Pour();
                res = "g2_s10_EmptyCan";
                break;

        }

        // Each result name maps to one item slot: item1 full can, item2 full bottle, item3 empty
        // bottle, item4 empty can.
        Transform item = null;
        if(res == "g2_s10_FullShampooBottle") {
            item = item2;
        } else if(res == "g2_s10_FullCan") {
            item = item1;
        } else if(res == "g2_s10_EmptyShampooBottle") {
            item = item3;
        } else if(res == "g2_s10_EmptyCan") {
            item = item4;
        }

        gameSceneManager.instance.getItem(item, res, 1);
        yield return new WaitForSeconds(0.7f);
        isFilling = false;
        returnBtn.SetActive(true);
    }
}
