using UnityEngine;

/// <summary>
/// Swaps uiManager's task button from child 1 to child 2, then has timerManager call over after
/// addTimer(3, over) to destroy this object.
/// </summary>
public class updatasj : MonoBehaviour
{
    void Start()
    {
        uiManager.instance.btn_task.Find("1").gameObject.SetActive(false);
        uiManager.instance.btn_task.Find("2").gameObject.SetActive(true);
        timerManager.GetInstance().addTimer(3, over);
    }

    void over(int id, System.Object obj)
    {
        try
        {
            Destroy(this.gameObject);
        }
        catch { print("ERR"); }
    }
}
