/*
 * On enable, stores deadToLiveTalkId in PlayerPrefs when it is non-zero, calls
 * GameManager.showDead with these fields, then runs onOpen if GetCanOp allows.
 */
using UnityEngine;

public class deadOP : baseGuizi
{
    public int toscreen;
    public int talkId;
    public int deadToLiveTalkId;
    public string pos_name;
    public float pos;
    void OnEnable()
    {
        if (deadToLiveTalkId != 0)
        {

            PlayerPrefs.SetInt("deadToLiveTalkId", deadToLiveTalkId);
        }
        base.OnEnable();
        GameManager.GetInstance().showDead(toscreen, talkId, pos_name, pos);
        if (GetCanOp())
        {
            onOpen();
        }
    }
}
