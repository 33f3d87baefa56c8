/*
 * Holds two UI components. One turns literal \n sequences in a Text into real line breaks. The
 * other is a confirm panel whose yes button clears saved data through reData and goes home. Its
 * cancel and close buttons shrink and destroy the panel and show the home panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ReplaceText_n : MonoBehaviour
{
    Text text;
    void Start()
    {
        text = GetComponent<Text>();
        // "\\n" is the two characters backslash and n, as typed in text. They are replaced by a
        // real newline.
        text.text = text.text.Replace("\\n", "\n");
        print("text.preferredHeight---"+ text.preferredHeight);
    }
    void Update()
    {
    }
}
public class restartPanel : MonoBehaviour
{
    Transform close_btn, root;
    Transform cancel_btn;
    Transform YES_btn;
    Text te1, te2;
    void Start()
    {
        close_btn = transform.Find("root/close");
        cancel_btn = transform.Find("root/quxiao");
        YES_btn = transform.Find("root/yes");
        root = transform.Find("root");
        te1 = root.Find("Text").GetComponent<Text>();
        te2 = root.Find("Text1").GetComponent<Text>();
        // The panel opens by scaling root to 1 over 0.4 s with an OutBack overshoot.
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        NewEventInterface.AddOnEvent(cancel_btn, Click);
        NewEventInterface.AddOnEvent(close_btn, Click);
        NewEventInterface.AddOnEvent(YES_btn, Click);
        // The two labels and both button captions come from otherInfo entries 8 to 11.
        te1.text = otherInfo.getInfo(8);
        te2.text = otherInfo.getInfo(9);
        YES_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(10);
        cancel_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(11);
    }
    void Click(Transform tr)
    {
        if (tr == cancel_btn || tr == close_btn)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InQuart).OnKill(() =>
            {
                Destroy(gameObject);
            });;
            // The home panel is shown at once, while the shrink tween still runs. The object is
            // destroyed only when that tween ends.
            homePanel.instance.show();
            return;
        }
        if (tr == YES_btn) {
            // The yes path does not destroy the panel here. It clears all data and then calls
            // goHome with an empty argument.
            reData.clearAllData();
            GameManager.GetInstance().goHome("");
        }
    }
}
