using UnityEngine;

/// <summary>
/// Forwards an animation-event call to cb when a callback is set.
/// </summary>
public class animCB : MonoBehaviour
{
    public System.Action cb;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OverCB()
    {
        if (cb != null)
        {
            cb();
        }
    }
}
