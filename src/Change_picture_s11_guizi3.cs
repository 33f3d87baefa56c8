using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picture lock. Each wheel shows child "N" for its current value N, which cycles from 1 to
/// MAXImage.
/// </summary>
public class Change_picture_s11_guizi3 : baseGuizi
{
    public Transform[] item_btn;
    int MAXImage;
    public int[] start;
    public int[] ans;
    bool isOpen;
    bool isInit;
    int[] lockList;
    // Start is called before the first frame update
    void Start()
    {
        lockList = new int[start.Length];
        for (int i = 0; i < start.Length; i++)
        {
            lockList[i] = start[i];
        }
        // All wheels are assumed to have the same number of children as the first one.
        MAXImage = item_btn[0].childCount;
        init();
        isInit = true;
    }

    void OnEnable()
    {
        base.OnEnable();
        // Re-enabling an unsolved lock resets it to the start values.
        if (isInit && !isOpen)
        {
            for (int i = 0; i < start.Length; i++)
            {
                lockList[i] = start[i];
            }
            init();
        }
        showPassBtn();
    }

    void init()
    {
        for (int i = 0; i < item_btn.Length; i++)
        {
            // This runs again on each re-enable. Whether that stacks handlers depends on
            // NewEventInterface.
            NewEventInterface.AddOnEvent(item_btn[i], Click1);
            changePassWord(item_btn[i].gameObject, lockList[i], true);
        }
    }

    public void Click1(Transform tr)
    {
        GameObject go = tr.gameObject;
        for (int i = 0; i < item_btn.Length; i++)
        {
            if (tr == item_btn[i])
            {
                // Each button also turns a linked wheel: 0 with 2, 1 with 3, 2 with 1, 3 with 0.
                // Ans must be reachable under this coupling. The lock is checked only once the
                // linked wheel has turned too.
                change(i, true);
                if (i == 0)
                {
                    change(2);
                }
                else if (i == 1)
                {
                    change(3);
                }
                else if (i == 2)
                {
                    change(1);
                }
                else if (i == 3)
                {
                    change(0);
                }
            }
        }
    }

    void change(int i, bool showOnly = false)
    {
        lockList[i]++;
        // The value wraps after MAXImage. For example, with MAXImage 4 the sequence runs 3, 4, 1.
        if (lockList[i] == MAXImage + 1)
        {
            lockList[i] = 1;
        }
        changePassWord(item_btn[i].gameObject, lockList[i], showOnly);
    }


    void changePassWord(GameObject go, int numb, bool init = false)
    {
        if (isOpen)
            return;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }

        // During init, or for the first wheel of a click, only the picture changes: a missing
        // child is tolerated, so start values such as 0 show nothing. Otherwise the child must exist.
        if (init)
        {
            if (go.transform.Find(numb + ""))
                go.transform.Find(numb + "").gameObject.SetActive(true);
            return;
        }
        go.transform.Find(numb + "").gameObject.SetActive(true);

        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < lockList.Length; i++)
        {
            if (lockList[i] != ans[i])
                return;
        }
        success();
    }

    void success()
    {
        // The lock opens only when GetCanOp allows it, and after that further changes are ignored.
        if (GetCanOp())
        {
            onOpen();
            isOpen = true;
        }
    }
}
