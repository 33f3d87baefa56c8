/*
 * Runs a picture-combination lock with an edit mode and a check mode. Each entry of item_btn holds
 * child images named "1" up to its child count, lockList keeps the number shown on each button,
 * and Click1 steps that number and shows the matching child while canChange is true. Pressing
 * SwiftOn saves the open state, switches to check mode and has showAns mark each position with its
 * "ok" or "no" child; when every position matches ans, success opens the cabinet and the pictures
 * freeze. SwiftOff returns to edit mode and hides the marks, and OnEnable restores the start
 * pictures unless the lock is already open.
 */
using UnityEngine;
using UnityEngine.UI;

public class Change_picture_op_g18 : baseGuizi {

    public Transform[] item_btn;


    /// <summary>
    /// Number of pictures per button, taken from the first button's child count, so every button is
    /// expected to have the same number of children.
    /// </summary>
    private int MAXImage;

    /// <summary>
    /// 初始密码物体序号
    /// 分别是图片组合顺序
    /// </summary>
    public int[] start;

    /// <summary>
    /// 显示答案时用的图片
    /// </summary>
    public int[] ans;

    /// <summary>
    /// 已经开完了
    /// </summary>
    private bool isOpen;

    private bool isInit;

    #region
    /// <summary>
    /// 密码列表
    /// </summary>
    private int[] lockList;

    public Transform[] shows;

    public Transform SwiftOn;
    public Transform SwiftOff;
    #endregion

    // Use this for initialization
    void Start() {


        // lockList is a copy, so start stays intact for the reset in OnEnable; item_btn, ans and
        // shows are indexed in step with it.
        lockList = new int[start.Length];
        for (int i = 0; i < start.Length; i++) {
            lockList[i] = start[i];
        }

        MAXImage = item_btn[0].childCount;

        NewEventInterface.AddOnEvent(SwiftOn, Click);
        NewEventInterface.AddOnEvent(SwiftOff, Click);

        init();
        isInit = true;

        // Start ends in the same state as a SwiftOff click: marked closed, pictures editable and
        // marks hidden.
        SQLManager.GetInstance().ChangeGuiZiState(4, LevelInGame, sceneInGame, false);
        chengeSceneOBJState("openGuiziRoot/4", false);
        SwiftOn.gameObject.SetActive(true);
        SwiftOff.gameObject.SetActive(false);
        canChange = true;
        heid();
    }

    private void Click(Transform tr) {

        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == SwiftOn) {
            SQLManager.GetInstance().ChangeGuiZiState(4, LevelInGame, sceneInGame, true);
            chengeSceneOBJState("openGuiziRoot/4", true);
            SwiftOn.gameObject.SetActive(false);
            SwiftOff.gameObject.SetActive(true);

            GameManager.GetInstance().changeCurPage(3);
            canChange = false;
            showAns();

        }
        if (tr == SwiftOff) {
            SQLManager.GetInstance().ChangeGuiZiState(4, LevelInGame, sceneInGame, false);
            chengeSceneOBJState("openGuiziRoot/4", false);
            SwiftOn.gameObject.SetActive(true);
            SwiftOff.gameObject.SetActive(false);
            canChange = true;
            heid();
        }

    }

    private void heid() {
        for (int i = 0; i < lockList.Length; i++) {
            shows[i].gameObject.SetActive(false);
        }
    }
    private void showAns() {
        bool isOk = true;
        for (int i = 0; i < lockList.Length; i++) {
            shows[i].gameObject.SetActive(true);
            if (lockList[i] != ans[i]) {
                isOk = false;
                shows[i].Find("no").gameObject.SetActive(true);
                shows[i].Find("ok").gameObject.SetActive(false);
            } else {
                shows[i].Find("ok").gameObject.SetActive(true);
                shows[i].Find("no").gameObject.SetActive(false);
            }
        }

        if (isOk) {
            success();
        }
    }

    private void OnEnable() {
        base.OnEnable();
        // On first activation OnEnable runs before Start, while lockList is still null, so isInit
        // limits this reset to later activations.
        if (isInit && !isOpen) {
            for (int i = 0; i < start.Length; i++) {
                lockList[i] = start[i];
            }
            init();
        }
        showPassBtn();
    }

    private void init() {
        for (int i = 0; i < item_btn.Length; i++) {
            NewEventInterface.AddOnEvent(item_btn[i], Click1);
            changePassWord(item_btn[i].gameObject, lockList[i], true);
        }
    }

    bool canChange = true;

    public void Click1(Transform tr) {

        if (!canChange) {
            return;
        }

        GameObject go = tr.gameObject;
        for (int i = 0; i < item_btn.Length; i++) {
            if (tr == item_btn[i]) {
                lockList[i]++;
                // Values wrap from MAXImage back to 1: with 4 pictures, 4 becomes 5 and is reset
                // to 1.
                if (lockList[i] == MAXImage + 1) {
                    lockList[i] = 1;
                }
                changePassWord(go, lockList[i]);
                
            }
            
        }
    }
  
    private void changePassWord(GameObject go, int numb, bool init = false) {
        if (isOpen) {
            return;
        }
        for (int i = 0; i < go.transform.childCount; i++) {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
        // During setup a number with no matching child, such as 0, leaves every picture hidden
        // instead of failing; only clicks play a sound.
        if (init == true) {
            if (go.transform.Find(numb + ""))
                go.transform.Find(numb + "").gameObject.SetActive(true);
            return;
        }
        go.transform.Find(numb + "").gameObject.SetActive(true);
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");




    }

    private void success() {
        // isOpen is set only when GetCanOp allows opening, so otherwise the pictures stay editable
        // after SwiftOff.
        if (GetCanOp()) {
            onOpen();
            isOpen = true;
        }
    }

}
