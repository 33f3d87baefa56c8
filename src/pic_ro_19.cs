/*
 * Rotates each button in btn by 每次旋转的角度 per click, with star holding each button's step count.
 * After each tween, check shows one of the hint images in shows and changes page when the first
 * two buttons share step 0, 2 or 3. It calls success once every star matches ans.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class pic_ro_19 : baseGuizi {


    public int btnCount;
    public List<Transform> btn;

    public List<int> star;
    public List<int> ans;
    public List<Transform> shows;

    bool isOver;
    public float 每次旋转的角度;
    
    // Use this for initialization
    void Start() {

        for (int i = 0; i < btn.Count; i++) {
            NewEventInterface.AddOnEvent(btn[i], Click);
        }
        init();
    }

    private void init() {
        for (int i = 0; i < btn.Count; i++) {
            btn[i].transform.localRotation = Quaternion.Euler(0,0,star[i]* 每次旋转的角度);
        }
    }

    public void Click(Transform tr) {
        if (isOver) {
            return;
        }
        // Index 3 means no hint, so any hint is hidden while the button turns.
        show(3);

        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        for (int i = 0; i < btn.Count; i++) {
            if (tr == btn[i]) {

                star[i]++;
                // A full turn in either direction resets the count: with 90 degrees, step 3
                // becomes 4, and 4 times 90 is 360, so it goes back to 0.
                if (star[i] * 每次旋转的角度 >= 360 || star[i] * 每次旋转的角度 <= -360) {
                    star[i] = 0;
                }
                // check is attached to OnKill, which runs when the tween is killed, by default
                // right after it completes, so it reads the updated star.
                tr.DOLocalRotate(new Vector3(0, 0, star[i] * 每次旋转的角度), 0.2f).OnKill(check);
                return;
            }
        }

    }

    private void show(int index) {
        foreach (Transform tr in shows) {
            tr.gameObject.SetActive(false);
        }

        if (index != 3) {
            shows[index].gameObject.SetActive(true);
        }
    }

    private void check() {
        if (star[0] == 0 && star[1] == 0 ) {
            show(0);
            GameManager.GetInstance().changeCurPage(3);
        } else if (star[0] == 2 && star[1] == 2) {
            show(1);
            GameManager.GetInstance().changeCurPage(4);
        } else if (star[0] == 3 && star[1] == 3) {
            show(2);
            GameManager.GetInstance().changeCurPage(5);
        } else {
            show(3);
        }

        for (int i = 0; i < star.Count; i++) {
            if (star[i] != ans[i]) {
                return;
            }
        }

        success();
    }


    private void success() {
        if (GetCanOp()) {
            onOpen();
            // isOver is set only when opening is allowed, and it then blocks all further clicks.
            isOver = true;
        }
    }

    private void Update() {
    }
}
