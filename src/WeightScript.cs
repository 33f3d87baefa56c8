/*
 * Clicking one of several sibling weights makes it the selected one, tracked in a static index
 * shared by all instances, and toggles markers elsewhere on the balance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WeightScript : MonoBehaviour, IPointerClickHandler
{
    public static int SelectedWeightIndex =0;

    public void OnPointerClick(PointerEventData eventData)
    {
        // The old index is read before it is overwritten, so the previously selected sibling's
        // marker is hidden first.
        transform.parent.GetChild(SelectedWeightIndex).GetChild(0).gameObject.SetActive(false);
        SelectedWeightIndex = transform.GetSiblingIndex();
        transform.GetChild(0).gameObject.SetActive(true);
        transform.parent.parent.GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(true);
        if (transform.parent.parent.GetComponent<BalanceController>().HasItem==false)
        {
            transform.parent.parent.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        transform.parent.parent.GetChild(4).gameObject.SetActive(false);
    }
    
    public void PutWeight()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
	
}
