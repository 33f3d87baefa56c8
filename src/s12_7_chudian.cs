/*
 * Each time the object is enabled, it opens one of three objects in turn, using a counter kept in
 * the base class's "chudian" info.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class s12_7_chudian : baseGuizi
{
    public GameObject[] objs;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable() {
        base.OnEnable();
        int _idx=int.Parse(GetOtherInfo("chudian", "0"));
        完成后要打开的物体列表[0] = objs[_idx];
        _idx++;
        // The counter stops at 2, so successive enables pick objs[0], then objs[1], then objs[2]
        // every time after.
        if (_idx >= 3) {
            _idx = 2;
        }
        SetOtherInfo("chudian",_idx+"");
        onOpen();
    }
    void Awake() {
        base.Awake();
    }

}
