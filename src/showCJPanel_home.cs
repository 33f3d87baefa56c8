/*
 * Achievement panel. On Awake, it marks each child of content unlocked or locked: it looks up the
 * child's name in dictInfo and checks the "CJManagerText" pref for the mapped key. It publishes
 * itself as instance so list entries can call showDetail. showDetail fades a description in, waits
 * three seconds after the fade-in ends, then fades it out; each new call stops the previous fades
 * and timer first.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class showCJPanel_home :MonoBehaviour {
    public Transform content;
    public Transform close;
    private Tweener tweener;
    private Tweener tweener2;
    private Tweener imageTween1;
    private Tweener imageTween2;
    public Text showText;
    public Image showTextbg;
    int timeID;
    int curShowDetailID = 0;
    /// <summary>
    /// Set in Awake; the most recently awakened panel receives showDetail calls.
    /// </summary>
    public static showCJPanel_home instance;
    /// <summary>
    /// Maps each child name under content to the key searched in the pref; some differ, e.g. "金主"
    /// maps to "充值任意金额".
    /// </summary>
    public Dictionary<string, string> dictInfo=new Dictionary<string, string>();
    void Awake() {
        instance = this;
        NewEventInterface.AddOnEvent(close, Click);
        dictInfo.Add("视频达人", "视频达人");
        dictInfo.Add("神仙救我", "神仙救我");
        dictInfo.Add("天降提示", "天降提示");
        dictInfo.Add("金主", "充值任意金额");

        dictInfo.Add("初遇死神", "deadOnceTime");
        dictInfo.Add("死神茶会", "dead_5_Time");

        dictInfo.Add("高空坠物", "高空坠物");
        dictInfo.Add("电话有毒", "打电话猝死");
        dictInfo.Add("无限循环", "无限循环");


        dictInfo.Add("凶灵索命", "凶灵索命");
        dictInfo.Add("我全要", "我全都要");

        dictInfo.Add("游戏达人", "游戏达人");
        dictInfo.Add("搜寻达人", "搜寻达人");
        dictInfo.Add("收集癖", "收集癖");


        dictInfo.Add("鉴赏家", "精品游戏鉴赏家");
        dictInfo.Add("共建人", "精品游戏共建人");
        init();
    }


    void Click(Transform tr) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == close) {
            // Destroying the panel runs OnDestroy, which stops the pending tween and timer.
            DestroyObject(gameObject);
        }
    }
    public void showDetail(int id) {
        showText.text = otherInfo.getInfo(id);
        // imageTween1 is created together with tweener, so it is killed only under the same check.
        if (tweener != null ) {
            tweener.Kill();
            imageTween1.Kill();
        }
        // Killing tweener above fires its OnKill, which has just scheduled a new fade-out timer
        // and stored its ID; that timer is cancelled here.
        if (timeID != 0) {
            timerManager.GetInstance().cancelTimer(timeID);
        }
        if (tweener2 != null) {
            tweener2.Kill();
            imageTween2.Kill();
        }
        imageTween1 = showTextbg.DOFade(1, 1f);
        // OnKill fires both on completion and on an explicit Kill, so the three-second hold starts
        // when the fade-in ends.
        tweener = showText.DOFade(1, 1f).OnKill(() => {
            timeID = timerManager.GetInstance().addTimer(3, (int timerID, object userData) => {
                tweener2 = showText.DOFade(0, 1);
                imageTween2 = showTextbg.DOFade(0, 1f);
                // Reset so that later calls do not try to cancel a timer that has already fired.
                timeID = 0;
            });
        });
    }
    /// <summary>
    /// A pending fade-out timer must not outlive the panel: killing the fade-in schedules it, so it
    /// is cancelled after.
    /// </summary>
    void OnDestroy() {
        if (tweener != null) {
            tweener.Kill();
        }
        if (timeID != 0) {
            timerManager.GetInstance().cancelTimer(timeID);
        }
    }
    void init() {
        string _regestStr = PlayerPrefs.GetString("CJManagerText");
        int _count = 0;
        for (int i = 0; i < content.childCount; i++) {
            Transform _tr = content.GetChild(i);
            // Every child of content needs an entry in dictInfo, or the indexer throws
            // KeyNotFoundException.
            string _key = dictInfo[_tr.name];
            // A substring test, so a stored key that contains another key also unlocks that one.
            if (_regestStr.Contains(_key)) {
                _count++;
                _tr.Find("yes").gameObject.SetActive(true);
                _tr.Find("no").gameObject.SetActive(false);
            }
            else {
                _tr.Find("no").gameObject.SetActive(true);
                _tr.Find("yes").gameObject.SetActive(false);
            }
        }
        // 15 unlocked is all of them: only one of 鉴赏家 and 共建人 can be taken.
        if (_count >= 15) {
            transform.Find("root/AllCJ").gameObject.SetActive(true);
        }
        // If both keys are stored, the block below runs last and 共建人 stays shown.
        if (_regestStr.Contains("精品游戏鉴赏家")) {
            content.Find("共建人").gameObject.SetActive(false);
            content.Find("鉴赏家").gameObject.SetActive(true);
        }
        if (_regestStr.Contains("精品游戏共建人")) {
            content.Find("共建人").gameObject.SetActive(true);
            content.Find("鉴赏家").gameObject.SetActive(false);
        }
    }
}
