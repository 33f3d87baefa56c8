/*
 * Records which ending was reached, "end_a" for level 1 and "end_B" for any other level. It grants
 * "我全都要" once both flags are set in PlayerPrefs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class showAllGoodEnd : baseGuizi {
    private int level;
    void Start() {

        level = GameManager.GetInstance().GetCurLevel();
        if (level == 1) {
            PlayerPrefs.SetInt("end_a", 1);
        }
        else {
            PlayerPrefs.SetInt("end_B", 1);
        }
        int _end_a = PlayerPrefs.GetInt("end_a",0);
        int _end_B = PlayerPrefs.GetInt("end_B", 0);
        // Both flags persist, so this grant is requested again on every later Start once both
        // endings are recorded.
        if (_end_a == 1 && _end_B == 1) {
            GameManager.GetInstance().showCJ("我全都要");
        }
    }

    void OnEnable() {
        base.OnEnable();
    }
    void Awake() {
        base.Awake();
    }
}
