using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class reDataOP : baseGuizi
{
    // Start is called before the first frame update
    void Start()
    {
        // Wipes all saved data as soon as this object starts, then returns home.
        reData.clearAllData();
        GameManager.GetInstance().goHome("");
    }

    private void OnEnable() {
        base.OnEnable();
    }

    void Awake() {
        base.Awake();
    }
}
