/*
 * Makes this Text fully opaque at once, fades it out over four seconds, then destroys its
 * GameObject when the tween is killed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class deleItem : MonoBehaviour
{
    void Start()
    {
        Text mText = GetComponent<Text>();
        mText.DOFade(1, 0);
        mText.DOFade(0, 4).OnKill(heidText);
    }

    void heidText()
    {
        try
        {
            DestroyImmediate(gameObject);
        }
        catch
        {

        }
    }
}
