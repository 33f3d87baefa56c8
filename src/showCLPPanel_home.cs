/*
 * Paged gallery. init moves each item named in the comma-separated "allclpItems" pref from
 * itemRoot into content and sets content's width to weight times the page count. The last and next
 * buttons slide content by weight per page. Both buttons hide while a slide runs, and showBtn
 * brings back the right ones when the tween is killed.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class showCLPPanel_home : MonoBehaviour {

    public Transform content;
    public Transform close;
    public Transform itemRoot;
    public Transform lastBtn;
    public Transform nextBtn;
    float weight = 635;
    /// <summary>
    /// Page count: it starts at 1 and grows by one per stored item, so two items give 3.
    /// </summary>
    int index = 1;
    /// <summary>
    /// Current page, 1-based, clamped to 1..index by Click.
    /// </summary>
    int cur_maxShow = 0;
    public Dictionary<string, int> dictInfo = new Dictionary<string, int>();
    void Start() {
        NewEventInterface.AddOnEvent(close, Click);
        NewEventInterface.AddOnEvent(lastBtn, Click);
        NewEventInterface.AddOnEvent(nextBtn, Click);
        init();
    }
    void Click(Transform tr) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == close) {
            DestroyObject(gameObject);
        }
        else if (tr == lastBtn) {
            heidBtn();
            cur_maxShow--;
            if (cur_maxShow < 1) {
                cur_maxShow = 1;
            }
            move();
        }
        else if (tr == nextBtn) {
            heidBtn();
            cur_maxShow++;
            if (cur_maxShow > index) {
                cur_maxShow = index;
            }
            move();
        }
    }
    void move() {
        // Page p sits at X = -weight*(p-1); page 3 is at -1270.
        content.DOLocalMoveX(-(weight * (cur_maxShow-1)), 0.5f).OnKill(() => {
            showBtn();
        });
    }
    void heidBtn() {
        lastBtn.gameObject.SetActive(false);
        nextBtn.gameObject.SetActive(false);
    }
    void showBtn() {
        // With a single page, neither button is shown.
        if (index == 1) {
            lastBtn.gameObject.SetActive(false);
            nextBtn.gameObject.SetActive(false);
        }
        else {
            if (cur_maxShow == index) {
                lastBtn.gameObject.SetActive(true);
                nextBtn.gameObject.SetActive(false);
            }
            else if (cur_maxShow == 1) {
                lastBtn.gameObject.SetActive(false);
                nextBtn.gameObject.SetActive(true);
            }
            else {
                lastBtn.gameObject.SetActive(true);
                nextBtn.gameObject.SetActive(true);
            }
        }
    }

    void init() {
        index = 1;

        // An empty pref splits into one empty entry, which the check below skips.
        string[] _keys = PlayerPrefs.GetString("allclpItems", "").Split(',');
        for (int i = 0; i < _keys.Length; i++) {
            if (_keys[i] != "") {
                // Each stored name must match a child of itemRoot; otherwise Find returns null and
                // SetParent throws.
                Transform tr = itemRoot.Find(_keys[i]);
                tr.SetParent(content, false);
                tr.gameObject.SetActive(true);
                print(_keys[i]);
                index = index + 1;
            }
        }
        
        // index is at least 1 here, so the view always starts on page 1.
        if (index > 0) {
            cur_maxShow = 1;
        }
        content.GetComponent<RectTransform>().sizeDelta = new Vector2( weight * index, content.GetComponent<RectTransform>().sizeDelta.y);
        content.localPosition = new Vector2(0, content.localPosition.y);
        showBtn();
    }
}
