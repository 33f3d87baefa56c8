using UnityEngine;
using DG.Tweening;
/// <summary>
/// Speech bubble shown on enable: holds for 0.3 s plus 0.6 s at scale 1, shrinks in 0.1 s, then
/// hides itself.
/// </summary>
public class RobotBubble : MonoBehaviour
{
    private void OnEnable()
    {
        transform.DOScale(1, 0.3f).OnComplete(()=> {
            transform.DOScale(1, 0.6f).OnComplete(() => {
                transform.DOScale(0, 0.1f).OnComplete(()=> {

                    gameObject.SetActive(false);

                });
            });
        });
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
