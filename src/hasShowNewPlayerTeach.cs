/*
 * Calls onOpen only when the PlayerPrefs flag is unset (GetInt gives 0), then sets it so later
 * starts skip it.
 */
using UnityEngine;

public class hasShowNewPlayerTeach : baseGuizi
{
    void Start()
    {
        if (PlayerPrefs.GetInt("hasShowNewPlayerTeach")==0)
        {
            PlayerPrefs.SetInt("hasShowNewPlayerTeach", 1);
            onOpen();
        }
    }

    void Update()
    {
        
    }
}
