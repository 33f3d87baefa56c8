/*
 * On enable, shows showGo only while startTalkOne reads 0, which includes when it was never saved;
 * Qgxq1 sets it to 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StartTalk : MonoBehaviour
{
    public int talkID;
    public GameObject showGo;

    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("startTalkOne") == 0)
        {
            StartTalkGo();
        }
    }
    void StartTalkGo() 
    {
        showGo.SetActive(true);      
    }

}
