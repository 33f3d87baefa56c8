/*
 * One entry in the achievement list. It shows its name from otherInfo and, on click, asks
 * showCJPanel_home to display its description. For a hidden entry (isHeidCJ), both the name and
 * the click work only while its "yes" child is active, which showCJPanel_home.init turns on for
 * unlocked achievements.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class showCJItemInfo:MonoBehaviour {
    public Transform click;
    public Text text;
    public bool isHeidCJ;
    public int ItemNameID;
    public int detailID;
    void Start() {
        if (click.GetComponent<Button>() == null) {
            click.gameObject.AddComponent<Button>();
        }
        NewEventInterface.AddOnEvent(click, Click,"ButtononClick");
        
        if (!isHeidCJ) {
            text.text = otherInfo.getInfo(ItemNameID);
        }
        else {
            // A locked hidden entry keeps the text it already had.
            if (transform.Find("yes").gameObject.activeSelf) {
                text.text = otherInfo.getInfo(ItemNameID);
            }
        }

    }
    void Click(Transform tr) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (!isHeidCJ) {
            showCJPanel_home.instance.showDetail(detailID);
        }
        else {
            if (transform.Find("yes").gameObject.activeSelf) {
                showCJPanel_home.instance.showDetail(detailID);
            }
        }
    }
}
