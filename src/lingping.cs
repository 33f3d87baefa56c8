/*
 * Fades the first child's Image out over 2 seconds, then destroys this object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class lingping : MonoBehaviour
{
    void Start()
    {
        transform.GetChild(0).GetComponent<Image>().DOFade(0,2).OnKill(()=> {

            Destroy(gameObject);
        });
    }
    void Update()
    {
        
    }

}
