/*
 * Marks the game as passed when it starts, and sends the player home when passBtn is clicked.
 */
using UnityEngine;

public class gameOver : MonoBehaviour
{

    public Transform passBtn;
    void Start()
    {
        GameManager.GetInstance().SetIsPassOver();

        NewEventInterface.AddOnEvent(passBtn, Click);
    }

    void Click(Transform tr)
    {
        if(tr == passBtn)
        {
            GameManager.GetInstance().goHome("");
        }
    }
}
