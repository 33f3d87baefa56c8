/*
 * Adds taskName once to the comma-separated "taskManagerText" list, then on start compares the
 * stored state for taskName with taskState. A higher taskState is saved, announced with
 * showUpdataSJ and followed by onOpen. A stored "2" with taskState 2 does nothing.
 */
using UnityEngine;
using DG.Tweening;
public class updataSJ : baseGuizi {
    public string taskName;
    public int taskState;
    Transform showInfo;

    void Start()
    {
        regestKey();
       if( int.Parse(PlayerPrefs.GetString(taskName , "0")) >= taskState)
            return;
        PlayerPrefs.SetString(taskName, taskState + "");
        GameManager.GetInstance().showUpdataSJ();
        onOpen();
     
    }
   
    void regestKey()
    {
        string temp = PlayerPrefs.GetString("taskManagerText", "");
        if (temp.Contains(taskName))
        {
            return;
        }
        // The first name is stored on its own, and later ones are appended after a comma, as in
        // "a,b".
        if (temp == "")
        {
            temp = taskName;
        }
        else
        {
            temp += ","+taskName;
        }
        PlayerPrefs.SetString("taskManagerText", temp);
    }
    void Update () {
		
	}
}
