/*
 * A lighter loading step without a progress display. After freeing unused assets, it waits one
 * second and then loads gameScene for a level within 1 through Max_level, otherwise home. It does
 * not read GameManager's requested scene name, and activation is left at its default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneLoadManager2 : MonoBehaviour
{
    public static SceneLoadManager2 instance;

    void Start()
    {
        Resources.UnloadUnusedAssets();
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        yield return new WaitForSeconds(1.0f);
        if (GameManager.cur_level <= GameManager.Max_level && GameManager.cur_level > 0)
        {
            Application.LoadLevelAsync("gameScene");

        }
        else
        {
            Application.LoadLevelAsync("home");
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
        // Unlike loadScene, this branch has no Max_level bound, and level 0 triggers no load at
        // all.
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
