/*
 * Popup that sets PanelManager.isUiShow while it exists and scales root in on Start. A click on
 * its close button plays the sound, shrinks root, and destroys the panel when that tween ends.
 * OnDestroy clears the flag.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class taskPanel : MonoBehaviour
{
    Transform close_btn,root;
    void Start()
    {
        PanelManager.isUiShow = true;
        close_btn = transform.Find("root/close");
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        NewEventInterface.AddOnEvent(close_btn, Click);
    }
    /// <summary>
    /// Only the close button is registered, so no check on tr is needed here.
    /// </summary>
    void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InQuart).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }
    private void OnDestroy()
    {
        PanelManager.isUiShow = false;
    }
}
