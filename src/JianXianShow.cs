/*
 * Activates go 0.2 seconds after Start and fades its CanvasGroup alpha to 1 over 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class JianXianShow : MonoBehaviour
{
    public CanvasGroup go;
    void Start()
    {
        Invoke("Go",0.2f);
    }
    void Go()
    {
        go.gameObject.SetActive(true);
      go.DOFade(1,0.2f);
    }
}
