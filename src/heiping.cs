/*
 * Fades the first child's image to opaque over 2 seconds, then destroys this object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class heiping : MonoBehaviour
{
    void Start()
    {
        transform.GetChild(0).GetComponent<Image>().DOFade(1, 2).OnKill(()=>{
            Destroy(gameObject);
        });
    }

    void Update()
    {
        
    }
}
