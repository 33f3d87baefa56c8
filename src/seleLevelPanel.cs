/*
 * Drives the level-select screen. Start unlocks level 1 and finds the six level buttons under
 * Content by the child names "1" to "6", plus level 7 and the home button directly under this
 * panel. It hooks up their clicks and calls init to set each button's look from the saved unlock
 * state. Each button has "Now", "pass" and "sele" children, which isNowPlay and isPassPlay toggle.
 * enterGame reads "Now" to decide whether a click may start the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class seleLevelPanel : MonoBehaviour
{
    private void Start()
    {
        instance = this;
        GameManager.UnlockLevel(1);
        level1Root = Content.Find("1");
        level2Root = Content.Find("2");
        level3Root = Content.Find("3");
        level4Root = Content.Find("4");
        level5Root = Content.Find("5");
        level6Root = Content.Find("6");
        level7Root = transform.Find("7");
        homeBtn = transform.Find("homeBtn");
        NewEventInterface.AddOnEvent(level1Root, new NewEventInterface.callBC(click), "ButtononClick");
        NewEventInterface.AddOnEvent(level2Root, new NewEventInterface.callBC(click), "ButtononClick");
        NewEventInterface.AddOnEvent(level3Root, new NewEventInterface.callBC(click), "ButtononClick");
        NewEventInterface.AddOnEvent(level4Root, new NewEventInterface.callBC(click), "ButtononClick");
        NewEventInterface.AddOnEvent(level5Root, new NewEventInterface.callBC(click), "ButtononClick");
        NewEventInterface.AddOnEvent(level6Root, new NewEventInterface.callBC(click), "ButtononClick");
        // Level 7 and the home button are registered without the "ButtononClick" event name that
        // the other buttons pass.
        NewEventInterface.AddOnEvent(level7Root, new NewEventInterface.callBC(click));
        NewEventInterface.AddOnEvent(homeBtn, new NewEventInterface.callBC(GotoHome));
        init();
    }

    /// <summary>
    /// Public entry point that reveals level 7 once level 2 is unlocked, matching the check in
    /// init.
    /// </summary>
    public void Unlock()
    {
        if (isUnlokc(2))
        {
            showLevel7();
        }
    }

    private void GotoHome(Transform tr)
    {
        // Sets GameManager.cur_level to 122 before loading the "loading" scene asynchronously.
        GameManager.cur_level = 122;
        Application.LoadLevelAsync("loading");
    }
    private void click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        enterGame(tr);
    }

    private void enterGame(Transform tr)
    {
        // Only a button whose "Now" child is active can start its level. isPassPlay hides "Now" on
        // passed levels, so clicking one shows the message built from otherInfo entries 26 and 28
        // instead.
        if (tr.Find("Now").gameObject.activeSelf == false)
        {
            GameManager.GetInstance().showMessage(otherInfo.getInfo(26), otherInfo.getInfo(28));
            return;
        }
        if (tr == level1Root)
        {
            GameManager.GetInstance().loadLevel(1);
            return;
        }
        if (tr == level2Root)
        {
            GameManager.GetInstance().loadLevel(2);
            return;
        }
        if (tr == level3Root)
        {
            GameManager.GetInstance().loadLevel(3);
            return;
        }
        if (tr == level4Root)
        {
            GameManager.GetInstance().loadLevel(4);
            return;
        }
        if (tr == level5Root)
        {
            GameManager.GetInstance().loadLevel(5);
            return;
        }
        if (tr == level6Root)
        {
            GameManager.GetInstance().loadLevel(6);
            return;
        }
        if (tr == level7Root)
        {
            if (isUnlokc(7))
            {
                GameManager.GetInstance().loadLevel(7);
                return;
            }
            // A level 7 button that is visible but not unlocked opens the message box prefab under
            // this panel instead of loading the level.
            PanelManager.GetInstance().LoadOther("Prefabs/public/messageBoxPanel", transform);
        }
    }

    /// <summary>
    /// Checks from the highest unlocked level, 6, down to 1. The first match becomes the current
    /// level and every lower level is marked passed. For 5 or 6, the Content strip slides to local
    /// x -653 over 1 second with DOTween. Example: with levels 1 to 4 unlocked, levels 1 to 3 show
    /// as passed, 4 as current, and there is no scroll.
    /// </summary>
    private void init()
    {
        if (isUnlokc(6))
        {
            Content.DOLocalMoveX(-653, 1);
            isPassPlay(level1Root);
            isPassPlay(level2Root);
            isPassPlay(level3Root);
            isPassPlay(level4Root);
            isPassPlay(level5Root);
            isNowPlay(level6Root);
        }
        else
        {
            if (isUnlokc(5))
            {
                Content.DOLocalMoveX(-653, 1);
                isPassPlay(level1Root);
                isPassPlay(level2Root);
                isPassPlay(level3Root);
                isPassPlay(level4Root);
                isNowPlay(level5Root);
            }
            else
            {
                if (isUnlokc(4))
                {
                    isPassPlay(level1Root);
                    isPassPlay(level2Root);
                    isPassPlay(level3Root);
                    isNowPlay(level4Root);
                }
                else
                {
                    if (isUnlokc(3))
                    {
                        isPassPlay(level1Root);
                        isPassPlay(level2Root);
                        isNowPlay(level3Root);
                    }
                    else
                    {
                        if (isUnlokc(2))
                        {
                            isPassPlay(level1Root);
                            isNowPlay(level2Root);
                        }
                        else
                        {
                            if (isUnlokc(1))
                            {
                                isNowPlay(level1Root);
                            }
                        }
                    }
                }
            }
        }
        if (isUnlokc(7) || isUnlokc(2))
        {
            showLevel7();
        }
        // Once GetIsPassOver reports 1, level 6 switches from current to passed; this runs after
        // the chain above.
        if (GameManager.GetInstance().GetIsPassOver() == 1)
        {
            isPassPlay(level6Root);
        }
    }

    /// <summary>
    /// Level 7 shows as passed when GetIsPassOver_7 returns 1, and as current otherwise.
    /// </summary>
    private void showLevel7()
    {
        level7Root.gameObject.SetActive(true);
        if (GameManager.GetInstance().GetIsPassOver_7() == 1)
        {
            isPassPlay(level7Root);
            return;
        }
        isNowPlay(level7Root);
    }
    private void isNowPlay(Transform tr)
    {
        tr.gameObject.SetActive(true);
        tr.Find("Now").gameObject.SetActive(true);
        tr.Find("pass").gameObject.SetActive(false);
        tr.Find("sele").gameObject.SetActive(true);
    }

    private void isPassPlay(Transform tr)
    {
        tr.gameObject.SetActive(true);
        tr.Find("Now").gameObject.SetActive(false);
        tr.Find("pass").gameObject.SetActive(true);
        tr.Find("sele").gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlocked means GameManager.GetLevelState returns exactly 1.
    /// </summary>
    private bool isUnlokc(int level)
    {
        if (GameManager.GetLevelState(level) == 1)
        {
            return true;
        }
        return false;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Scrolling container that holds level buttons 1 to 6. It is assigned outside this class,
    /// since Start only reads it.
    /// </summary>
    public Transform Content;
    private Transform level1Root;
    private Transform level2Root;
    private Transform level3Root;
    private Transform level4Root;
    private Transform level5Root;
    private Transform level6Root;
    private Transform level7Root;
    private Transform homeBtn;
    private Transform seleTr;
    public static seleLevelPanel instance;
}
