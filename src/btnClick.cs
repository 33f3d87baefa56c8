/*
 * Forwards a click on this object to its grandparent as a "Click1" message carrying this
 * GameObject; with hasDown set, the first child is shown while pressed and hidden on release.
 */
using UnityEngine;

public class btnClick : MonoBehaviour {

    /// <summary>
    /// When true the object must have at least one child.
    /// </summary>
    public bool hasDown;
    // Use this for initialization
    void Start()
    {
        if (hasDown)
        {
            NewEventInterface.AddOnEvent(transform, clickDown, "onDown");
            NewEventInterface.AddOnEvent(transform, click, "onUp");
        }
        else
        {
            NewEventInterface.AddOnEvent(transform, click);
        }
            
    }

    private void click(Transform tr)
    {
        if (hasDown)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        transform.parent.parent.SendMessage("Click1", gameObject);
    }

    private void clickDown(Transform tr)
    {
     
            transform.GetChild(0).gameObject.SetActive(true);
       

    }
    // Update is called once per frame
    void Update () {
		
	}
}
