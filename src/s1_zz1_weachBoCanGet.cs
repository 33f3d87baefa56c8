/*
 * On Start, finds the last active entry in info and takes the name of its first child. It maps
 * that name to one of four show objects, which becomes the first object opened by onOpen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class s1_zz1_weachBoCanGet : baseGuizi
{
    public Transform itemRoot;
    public GameObject[] show;
    public GameObject[] info;
    // Start is called before the first frame update
    void Start()
    {
            string _key = "";
            for (int i = 0; i < info.Length; i++) {
                if (info[i].gameObject.activeSelf) {
                    _key = info[i].transform.GetChild(0).name;
                }
            }
            // If no info entry is active, onOpen is not called.
            if (_key == "") {
                return;
            }
            // A name outside these four still reaches onOpen, with the open list left as it was.
            if (_key == "s1_fmh1") {
                完成后要打开的物体列表[0] = show[0];
            }
            else if (_key == "s1_fmhei1") {
                完成后要打开的物体列表[0] = show[1];
            }
            else if (_key == "s1_fmhuang1") {
                完成后要打开的物体列表[0] = show[2];
            }
        else if (_key == "s1_fmq1") {
            完成后要打开的物体列表[0] = show[3];
        }
        onOpen();
    }
    private void OnEnable() {
        base.OnEnable();
    }
    void Awake() {
        base.Awake();
    }

}
