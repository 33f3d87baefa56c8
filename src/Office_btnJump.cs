using UnityEngine;
using DG.Tweening;


/// <summary>
/// Makes the object hop in place forever.
/// </summary>
public class Office_btnJump : MonoBehaviour
{

    private Vector3 btn_OriPos;




    // Start is called before the first frame update
    void Start()
    {
        btn_OriPos = transform.localPosition;
        JumpBtn();
    }

    // Update is called once per frame
    void Update()
    {
        
    }





    void JumpBtn()
    {
        // Jump of height 5 back to the start position over 1.2 s, looping without end; the start
        // is recorded in Start so the loop never drifts.
        transform.DOLocalJump(btn_OriPos, 5, 1, 1.2f).SetLoops(-1, LoopType.Yoyo);
    }



}
