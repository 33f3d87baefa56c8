/*
 * Moves liquid between the can and the shampoo bottle. The component sits on the target
 * container's image; Fill compares that image's sprite name with the item selected in
 * gameSceneManager, and a matching pair of opposite containers starts a 1.6 second animation,
 * while any other case re-enables Return at once. After the animation, After uses up both items,
 * updates the amount on the CanScript or ShampooScript singleton, names the new sprites from both
 * amounts and hands them back, unless CheckForComplete finds 300 in either container. Finally it
 * shows Return and sends it a synthetic click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FillGameController : MonoBehaviour {

    public GameObject CanFill;
    public GameObject ShampooFill;
    private GameObject temp;

    private GameObject seleOBJ;

    public Transform GetItem;
    public GameObject Return;

    /// <summary>
    /// Set for the whole pour, from Fill until the end of After, so repeated clicks cannot start a
    /// second animation.
    /// </summary>
    private bool isFilling;

    public Transform item1;
    public Transform item2;


    public void Fill ()
    {
        if (isFilling) {
            return;
        }
        isFilling = true;
        Return.SetActive(false);
        seleOBJ = gameSceneManager.instance.GetSelectOBJ();
        if (transform.GetComponent<Image>().sprite.name == "g2_s10_EmptyCan" || transform.GetComponent<Image>().sprite.name == "g2_s10_HalfCan")
        {
            if (seleOBJ != null)
            {
                if (seleOBJ.name == "g2_s10_FullShampooBottle" || seleOBJ.name == "g2_s10_HalfShampooBottle")
                {
                    temp = Instantiate(ShampooFill, transform.parent);
                    temp.SetActive(true);
                    // Hides the target image at once while the animation copy plays; OnEnable
                    // restores full alpha.
                    transform.GetComponent<Image>().DOFade(0f, 0f);
                    StartCoroutine(After(1.6f, 0));
                    return;
                }
            }
            // No matching bottle is selected, so the lock is released and Return shown again.
            isFilling = false;
            Return.SetActive(true);
            
        }
        else if (transform.GetComponent<Image>().sprite.name == "g2_s10_EmptyShampooBottle" || transform.GetComponent<Image>().sprite.name == "g2_s10_HalfShampooBottle")
        {
            if (seleOBJ != null)
            {
                if (seleOBJ.name == "g2_s10_FullCan" || seleOBJ.name == "g2_s10_HalfCan")
                {
                    temp = Instantiate(CanFill, transform.parent);
                    temp.SetActive(true);
                    transform.GetComponent<Image>().DOFade(0f, 0f);
                    StartCoroutine(After(1.6f, 1));
                    return;
                }
            }
            isFilling = false;
            Return.SetActive(true);
        }
        else
        {
            isFilling = false;
            Return.SetActive(true);
        }

    }

    IEnumerator After(float time, int type)
    {

        yield return new WaitForSeconds(time);
        temp.SetActive(false);
        Destroy(temp);

        // seleOBJ still holds the object selected at the click, since isFilling blocks further
        // Fill calls until this coroutine ends.
        gameSceneManager.instance.useItem(seleOBJ.name, true);
        gameSceneManager.instance.useItem(transform.GetComponent<Image>().sprite.name, true);

        string res = "";
        string res2 = "";

        switch (type)
        {
            case 0:
                CanScript.Instance.Fill();
                // Names follow the amounts after the pour: the can counts as full only at 500 and
                // the bottle as empty only at 0; otherwise both are half.
                if (CanScript.Instance.CurrentAmount == 500)
                {
                    res = "g2_s10_FullCan";
                }
                else
                {
                    res = "g2_s10_HalfCan";
                }

                if (ShampooScript.Instance.CurrentAmount == 0)
                {
                    res2 = "g2_s10_EmptyShampooBottle";
                }
                else
                {
                    res2 = "g2_s10_HalfShampooBottle";
                }

                break;
            case 1:
                ShampooScript.Instance.Fill();
                if (CanScript.Instance.CurrentAmount == 0)
                {
                    res = "g2_s10_EmptyCan";
                }
                else
                {
                    res = "g2_s10_HalfCan";
                }

                // In the reverse pour the bottle counts as full only at 900 and the can as empty
                // only at 0.
                if (ShampooScript.Instance.CurrentAmount == 900)
                {
                    res2 = "g2_s10_FullShampooBottle";
                }
                else
                {
                    res2 = "g2_s10_HalfShampooBottle";
                }

                break;
        }


        PointerEventData pointer = new PointerEventData(EventSystem.current);


        // When a container reaches 300 the normal items are not handed back; CheckForComplete
        // gives the 300 item instead.
        if (!CheckForComplete())
        {
            gameSceneManager.instance.getItem(item1, res, 1);
            gameSceneManager.instance.getItem(item2, res2, 1);
        }

        yield return new WaitForSeconds(0.7f);

        Return.SetActive(true);
        // The synthetic click runs whatever pointer click handlers Return has, as if the player
        // had pressed it.
        ExecuteEvents.Execute(Return, pointer, ExecuteEvents.pointerClickHandler);
        isFilling = false;
    }

    private bool CheckForComplete()
    {
        // The can is checked first, so if both held 300 only the can item is given; either case
        // switches to page 47.
        if (CanScript.Instance.CurrentAmount == 300)
        {
            gameSceneManager.instance.getItem(item1,"g2_s10_300Can", 1);
            GameManager.GetInstance().changeCurPage(47);
            return true;
        }
        else if (ShampooScript.Instance.CurrentAmount == 300)
        {
            gameSceneManager.instance.getItem(item2, "g2_s10_300Shampoo", 1);
            GameManager.GetInstance().changeCurPage(47);
            return true;
        }
        return false;
    }

    private void OnEnable ()
    {
        transform.GetComponent<Image>().DOFade(1f, 0f);
    }
}
