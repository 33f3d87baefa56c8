/*
 * Runs the base OnEnable, then sets the startTalkOne flag that StartTalk reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Qgxq1 : baseGuizi
{

    private void OnEnable()
    {
        base.OnEnable();
        PlayerPrefs.SetInt("startTalkOne", 1); //开场对话已经播放过一次
    }

}
