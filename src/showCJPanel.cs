/*
 * On Start, grants CJName and registers end-event keys that depend on that achievement and on the
 * current level. It then calls onOpen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class showCJPanel :baseGuizi {
    public string CJName;
    void Start() {
        GameManager.GetInstance().showCJ(CJName);
        //根据成就名字获取
        if (GameManager.cur_level == 1) {
            if (CJName == "高空坠物") {
                GameManager.GetInstance().regestEndEventKey("白天坠落");
            }
            else if (CJName == "打电话猝死") {
                GameManager.GetInstance().regestEndEventKey("白天打电话");
                // "打电话猝死" registers "心动" on both levels, as well as a level-specific key.
                GameManager.GetInstance().regestEndEventKey("心动");
            }
            else if (CJName == "无限循环") {
                GameManager.GetInstance().regestEndEventKey("轮回");
            }
        }
        else if (GameManager.cur_level == 2) {
            if (CJName == "高空坠物") {
                GameManager.GetInstance().regestEndEventKey("晚上坠落");
            }
            else if (CJName == "打电话猝死") {
                GameManager.GetInstance().regestEndEventKey("晚上打电话");
                GameManager.GetInstance().regestEndEventKey("心动");
            }
        }
        onOpen();
    }

    void OnEnable() {
        base.OnEnable();
    }

    void Awake() {
        base.Awake();
    }
}
