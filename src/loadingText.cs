using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class loadingText : MonoBehaviour {
    private Text tt;
    private Tweener dt;
    void Start () {
        tt = transform.GetComponent<Text>();
        over();
    }
    void over()
    {
        tt.text ="";
        dt=tt.DOText(".....",1).OnKill(over);
    }
    void OnDestroy()
    {
        dt.OnKill(null);
    }
}
