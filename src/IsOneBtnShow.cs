/*
 * On enable, shows fristShow while PlayerPrefs "startTalkOne" is 0 or unset, and talkedShow
 * otherwise.
 */
using UnityEngine;

public class IsOneBtnShow : MonoBehaviour
{
    public GameObject[] btns;
    public GameObject fristShow;
    public GameObject talkedShow;


    private void OnEnable()
    {

        if (PlayerPrefs.GetInt("startTalkOne") == 0)
        {

            fristShow.gameObject.SetActive(true);
            talkedShow.gameObject.SetActive(false);
        }
        else
        {

            fristShow.gameObject.SetActive(false);
            talkedShow.gameObject.SetActive(true);

        }
    }
}
