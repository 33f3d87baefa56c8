using UnityEngine;

/// <summary>
/// Wires the child named return so a click plays the button sound and calls PanelManager's
/// lastPanel(true, false).
/// </summary>
public class returnOnly : MonoBehaviour
{
    Transform return_btn;
    private void Start()
    {
        return_btn = transform.Find("return");
        NewEventInterface.AddOnEvent(return_btn, Click);
    }
    public void Click(Transform tr)
    {
        if (tr == return_btn)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            PanelManager.GetInstance().lastPanel(true, false);
        }
    }
}
