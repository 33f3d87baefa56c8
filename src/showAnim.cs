/*
 * On each enable, loads the panel at path under showUIPath, then finishes through onOpen once the
 * timer for time runs out.
 */
using UnityEngine;

public class showAnim : baseGuizi
{
    public string path;
    public string showUIPath;
    public float time;
    void OnEnable()
    {
        base.OnEnable();

        // An empty value falls back to the animation canvas root. The found object's transform is
        // used directly, so it must exist.
        if (showUIPath == "")
        {
            showUIPath = "Canvas_anim/Root";
        }
        PanelManager.GetInstance().LoadOther(path, GameObject.Find(showUIPath).transform);
        timerManager.GetInstance().addTimer(time, delegate (int timerID, System.Object userData) 
        {
            onOpen();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
