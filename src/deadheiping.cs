/*
 * Fades the first child's image to opaque over 2 seconds, then back to clear over 2 seconds, and
 * then destroys this object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class deadheiping : MonoBehaviour
{
    void Start()
    {
        transform.GetChild(0).GetComponent<Image>().DOFade(1, 2).OnKill(() => {
            transform.GetChild(0).GetComponent<Image>().DOFade(0, 2).OnKill(() => {
                Destroy(gameObject);
            });
        }) ;
    }

    void Update()
    {
        
    }
}
