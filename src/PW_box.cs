using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// When the pointer enters an object tagged "PW", swaps which of its first two children is shown,
/// then asks the HuaDongPW on its grandparent to re-check the puzzle.
/// </summary>
public class PW_box : MonoBehaviour, IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        Transform t = this.transform;
        if (t.tag == "PW")
        {
            Debug.Log(t.name);
            // Needs at least two children.
            if (t.GetChild(0).gameObject.activeSelf == true)
            {
                t.GetChild(0).gameObject.SetActive(false);
                t.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                t.GetChild(0).gameObject.SetActive(true);
                t.GetChild(1).gameObject.SetActive(false);
            }
            transform.parent.parent.GetComponent<HuaDongPW>().Check();
        }
    }
}
