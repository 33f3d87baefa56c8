/*
 * Drives an Animator through Open and Close triggers, falling back to the Animator on the same
 * object when none is assigned in the Inspector.
 */
using UnityEngine;

public class BotAnimationControl : MonoBehaviour
{
    public Animator anim;

    // Use this for initialization
    void Start()
    {
        if (!anim)
        {
            anim = GetComponent<Animator>();
        }
    }

    public void Close()
    {
        // Both triggers are cleared before one is set, so a trigger left pending from an earlier
        // call cannot fire after this one.
        anim.ResetTrigger("Open");
        anim.ResetTrigger("Close");
        anim.SetTrigger("Close");
    }

    public void Open()
    {
        anim.ResetTrigger("Close");
        anim.ResetTrigger("Open");
        anim.SetTrigger("Open");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
