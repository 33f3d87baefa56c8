/*
 * Detail panel that shows a localized picture for the selected scene object and closes through its
 * return button. Only objects whose name contains "L2_lianaiglzhi" get an image, loaded from
 * Resources as "rj/" plus the name plus a language suffix.
 */
using UnityEngine.UI;
using UnityEngine;
public class zhi1OBJCC : MonoBehaviour
{
    Transform btn_return;
    Transform image;
    void Start()
    {
        btn_return = transform.Find("return");
        image= transform.Find("image");
        show();
        EventInterface.AddOnEvent(btn_return.gameObject, this.gameObject, "Click", "onClick");
    }
    public void show()
    {
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go != null && go.name.Contains("L2_lianaiglzhi"))
        {
            string key;
            // Every Chinese variant uses "_c", Japanese uses "_r" and everything else uses "_u".
            // An object named "L2_lianaiglzhi1" on a Japanese system therefore loads
            // "rj/L2_lianaiglzhi1_r".
            switch (Application.systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                case SystemLanguage.Chinese:
                    key = "_c";
                    break;
                case SystemLanguage.Japanese:
                    key = "_r";
                    break;
                default:
                    key = "_u";
                    break;
            }
            Sprite s = Resources.Load("rj/" + go.name+ key, typeof(Sprite)) as Sprite;
            // A missing sprite only logs and leaves the current image in place.
            if (s == null)
            {
                print("没有找到资源" + go.name);
                return;
            }
            image = transform.Find("image");
            image.GetComponent<Image>().sprite = s;
            // Resizes the Image to the sprite's own pixel size.
            image.GetComponent<Image>().SetNativeSize();
        }
    }
    public void Click(GameObject go)
    {
        if (go.transform == btn_return)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            // Level 122 destroys this panel directly instead of stepping back through
            // gameSceneManager.
            if (GameManager.cur_level == 122)
            {
                Destroy(this.gameObject);
                return;
            }
            gameSceneManager.instance.lastPanel(false,false);
        }
    }
}
