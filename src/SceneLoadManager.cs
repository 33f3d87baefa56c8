/*
 * Runs a loading screen. On Start it frees unused assets, tweens the bar and icon to their base
 * width and position over one second, creates the resource pool, and starts an async scene load
 * from a timer callback. The load coroutine chooses the scene from GameManager's level and a
 * one-shot requested name. It then grows the bar with load progress and lets the scene activate
 * once progress reaches 0.9.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SceneLoadManager : MonoBehaviour
{
    public static SceneLoadManager instance;
    public Transform icon;
    public RectTransform bar;
    private AsyncOperation aop;
    void Start()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // 363.24 is the same base width loadScene adds progress onto, so the bar continues from
        // where this tween ends.
        bar.DOSizeDelta(new Vector2(363.24f, 32), 1);
        icon.DOLocalMoveX(122, 1);
        resoursesPool.GetInstance();//初始化静态资源池

        timerManager.GetInstance().addTimer(1, (timerID, userData) =>
        {
            StartCoroutine(loadScene());
        });


    }

    IEnumerator loadScene()
    {
        string tName = "";
        // Levels 1 through Max_level go to gameScene, while 0, negatives and anything above
        // Max_level go home.
        if (GameManager.cur_level <= GameManager.Max_level && GameManager.cur_level > 0)
        {
            tName = "gameScene";
        }
        else
        {
            tName = "home";
        }
        // A non-empty requested name overrides the level choice. It is cleared right after, so it
        // steers only this one load.
        if (GameManager.wantGoToSceneName != "")
        {
            tName = GameManager.wantGoToSceneName;
        }
        GameManager.wantGoToSceneName = "";
        print(tName);
        AsyncOperation op = Application.LoadLevelAsync(tName);
        // Holding activation keeps this loading screen up until the loop below allows the switch.
        op.allowSceneActivation = false;
        while (!op.isDone)
        {
            // Progress 0 to 0.9 widens the bar from 363.24 to 453.24 and moves the icon from 122
            // to 212; for example, progress 0.5 gives 413.24 and 172.
            bar.sizeDelta = new Vector2(363.24f + 100 * (op.progress), 32);
            icon.localPosition = new Vector3(122 + 100 * (op.progress), icon.localPosition.y);
            if (op.progress >= 0.9f)
            {   //  op.progress 最大到0.9就不会增加了
                print("ok");
                op.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public void onLoadeOver()
    {
        changeScene();
        StartCoroutine(reqNextVideo());
    }
    //跳转场景
    void changeScene()
    {
        // A level of 0 loads nothing here, a positive level goes to gameScene and a negative one
        // goes home.
        if (GameManager.cur_level > 0)
        {
            Application.LoadLevelAsync("gameScene");
        }
        else if (GameManager.cur_level != 0)
        {
            Application.LoadLevelAsync("home");
        }

    }
    IEnumerator reqNextVideo()
    {
        yield return new WaitForSeconds(10.0f); ;
    }
}
