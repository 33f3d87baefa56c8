/*
 * Animates a Text as loading dots. over clears the text and types "....." over one second, and the
 * tween's OnKill calls over again, so the loop restarts each time. OnDestroy clears that callback
 * to end the loop.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class loadingText : MonoBehaviour {
    private Text dotsText;
    private Tweener dotsTween;
    void Start () {
        dotsText = transform.GetComponent<Text>();
        over();
    }
    void over()
    {
        dotsText.text ="";
        dotsTween=dotsText.DOText(".....",1).OnKill(over);
    }
    void OnDestroy()
    {
        dotsTween.OnKill(null);
    }
}
