/*
 * Scrolls content upward at a constant speed to local Y height. A press stops the scroll and a
 * release resumes it. Two buttons grant achievements through GameManager.showCJ. Both buttons hide
 * after either is clicked, and start hidden if the "CJManagerText" pref already contains either
 * achievement name.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class showAD:baseGuizi {
    public Transform content;
    private Tweener tweener;
    private bool isStart;
    private float height=4531.1f;
    private float targetPos;
    public float speed=20;
    public Transform zhichiBtn;
    public Transform guanwanBtn;
    public string zhichi_string;
    public string guanwanBtn_string;
    private void Start() {
        // Duration is distance over speed; with the defaults, 4531.1 / 20 ≈ 226.6 s.
        tweener = content.DOLocalMoveY(height, height/speed).SetEase(Ease.Linear);
        NewEventInterface.AddOnEvent(zhichiBtn, Click);
        NewEventInterface.AddOnEvent(guanwanBtn, Click);
        string _regestStr = PlayerPrefs.GetString("CJManagerText");
        // Contains is a substring test on the stored comma list.
        if (_regestStr.Contains(zhichi_string) || _regestStr.Contains(guanwanBtn_string)) {
            zhichiBtn.gameObject.SetActive(false);
            guanwanBtn.gameObject.SetActive(false);
        }
        // Update ignores input until this point, when the first tween exists.
        isStart = true;
    }
    /// <summary>
    /// Appends to the comma list that the achievement panel searches by substring; a name is already
    /// present only when a stored name matches it whole.
    /// </summary>
    void regestKey(string id_string) {
        string _regestStr = PlayerPrefs.GetString("CJManagerText");
        if (Array.IndexOf(_regestStr.Split(','), id_string) >= 0) return;
        if (_regestStr == "") {
            _regestStr = id_string;
        }
        else {
            _regestStr = _regestStr + "," + id_string;
        }
        PlayerPrefs.SetString("CJManagerText", _regestStr);
    }
    void Click(Transform tr) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == zhichiBtn) {
            GameManager.GetInstance().showCJ(zhichi_string);
        }
        else if (tr == guanwanBtn) {
            GameManager.GetInstance().showCJ(guanwanBtn_string);
        }
        // Both hide whichever was clicked, so only one of the two achievements can be taken here.
        zhichiBtn.gameObject.SetActive(false);
        guanwanBtn.gameObject.SetActive(false);
    }
    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            if (tweener != null && isStart) {
                tweener.Kill();
            }
        }
        if (Input.GetMouseButtonUp(0)) {
            if (!isStart) {
                return;
            }
            if (tweener != null) {
                tweener.Kill();
            }
            // The resume time uses the remaining distance, so the speed stays the same: at Y 1000
            // the remaining 3531.1 gives about 176.6 s.
            float _currHeight = content.localPosition.y - height ;
            _currHeight =Mathf.Abs(_currHeight);
            tweener = content.DOLocalMoveY(height,  _currHeight/ speed).SetEase(Ease.Linear);
        }
    }
}
