/*
 * Runs a click game where each click drops the single laji object at the pointer and robot1 walks
 * to it. LajiCreatClick places the laji and turns both robots toward it, and 0.3 s later RBTOn
 * starts the walk. At arrival, LJHide hides the laji, switches the robots between their first
 * three children and pops robot1's fourth child for one second. robot2 copies robot1's facing and
 * children but never moves.
 */
using DG.Tweening;
using UnityEngine;

public class RobotGame : MonoBehaviour
{

    public GameObject robot1;
    public GameObject robot2;
    public GameObject laji;
    public Transform ljs;
    public GameObject nowlaji;
    public bool isS;
    public float speed = 0.1f;
    void Start()
    {  
    }

    public void LajiCreatClick()
    {
        // A new drop is refused while a laji is out or while robot1's fourth child, shown by
        // LJHide, is still active.
        if (nowlaji == null )
        {
            if (!robot1.transform.GetChild(3).gameObject.activeSelf)
            {
                Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                nowlaji = laji;
                nowlaji.transform.position = new Vector3(clickPos.x, clickPos.y, laji.transform.position.z);
                nowlaji.SetActive(true);

                // x and y are robot minus laji. x > 0 puts the laji left of robot1, so both robots
                // get scale -1. y < 0 puts it above, which also sets isS and shows child 2 after
                // 0.2 s. A zero x or y matches no case. Example: robot at (2, 1), click at (0, 3)
                // gives x 2 and y -2, so scale -1 and child 2.
                float x = robot1.transform.position.x - nowlaji.transform.position.x;
                float y = robot1.transform.position.y - nowlaji.transform.position.y;
               
                Invoke("RBTOn",0.3f);

                if (x > 0 && y > 0)
                {
                    robot1.transform.localScale = new Vector3(-1, 1, 1);
                    robot2.transform.localScale = new Vector3(-1, 1, 1);
                    return;
                }
                else if (x < 0 && y < 0)
                {
                    robot1.transform.localScale = new Vector3(1, 1, 1);
                    robot2.transform.localScale = new Vector3(1, 1, 1);
                    isS = true;
                    Invoke("BQS",0.2f);
                    return;
                }
                else if (x < 0 && y > 0)
                {
                    robot1.transform.localScale = new Vector3(1, 1, 1);
                    robot2.transform.localScale = new Vector3(1, 1, 1);
                    return;
                }
                else if (x > 0 && y < 0)
                {
                    robot1.transform.localScale = new Vector3(-1, 1, 1);
                    robot2.transform.localScale = new Vector3(-1, 1, 1);
                    isS = true;
                   Invoke("BQS", 0.2f);
                }
            }
        }
        



    }
    void BQZero() 
    {
        robot1.transform.GetChild(0).gameObject.SetActive(true);
        robot1.transform.GetChild(1).gameObject.SetActive(false);
        robot1.transform.GetChild(2).gameObject.SetActive(false);
        robot2.transform.GetChild(0).gameObject.SetActive(true);
        robot2.transform.GetChild(1).gameObject.SetActive(false);
        robot2.transform.GetChild(2).gameObject.SetActive(false);
    }
    void BQS() 
    {
        robot1.transform.GetChild(0).gameObject.SetActive(false);
        robot1.transform.GetChild(1).gameObject.SetActive(false);
        robot1.transform.GetChild(2).gameObject.SetActive(true);
        robot2.transform.GetChild(0).gameObject.SetActive(false);
        robot2.transform.GetChild(1).gameObject.SetActive(false);
        robot2.transform.GetChild(2).gameObject.SetActive(true);
    }
    void RBTOn() 
    {
        // Walk time is world distance divided by speed: 2 units at the default 0.1 take 20 s.
        float time =Vector2.Distance(robot1.transform.position, nowlaji.transform.position) /(speed);
        Vector3 target = new Vector3(nowlaji.transform.localPosition.x, nowlaji.transform.localPosition.y, robot1.transform.localPosition.z);

        robot1.transform.DOLocalMove(target, time).OnComplete(LJHide);
    }
    public void LJHide() 
    {
        isS = false;
        robot1.transform.GetChild(0).gameObject.SetActive(false);
        robot1.transform.GetChild(1).gameObject.SetActive(true);
        robot1.transform.GetChild(2).gameObject.SetActive(false);
        robot2.transform.GetChild(0).gameObject.SetActive(false);
        robot2.transform.GetChild(1).gameObject.SetActive(true);
        robot2.transform.GetChild(2).gameObject.SetActive(false);
        Invoke("BQZero",0.8f);
        nowlaji.SetActive(false);
        // Clearing nowlaji lets the next click through once the fourth child is hidden.
        nowlaji = null;

        robot1.transform.GetChild(3).gameObject.SetActive(true);
        // The scale-1 tweens act as steps: 0.3 s in and 0.5 s held, then a shrink to 0 over 0.2 s
        // and hide, 1 s in total. Later runs start from that 0 scale.
        robot1.transform.GetChild(3).DOScale(1,0.3f).OnComplete(()=> 
        {
            robot1.transform.GetChild(3).DOScale(1, 0.5f).OnComplete(() =>
            {
                robot1.transform.GetChild(3).DOScale(0, 0.2f).OnComplete(() =>
                {
                    robot1.transform.GetChild(3).gameObject.SetActive(false);
                });
            });
        });
    }

}
