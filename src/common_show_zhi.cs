/*
 * A popup that shows the selected object's sprite and its description text. Start finds the parts,
 * marks setup done and fills them. Each enable grows the image from zero scale and reveals the
 * return button when done, and return shrinks the image and goes back a panel.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class common_show_zhi : MonoBehaviour
{
    private Transform btn_return;

    private Transform image;
    private Text miaoshu;

    private bool isInit = false;

    // Use this for initialization
    void Start()
    {
        init();
        isInit = true;
        show();
    }

    private void init()
    {
        btn_return = transform.Find("return");
        btn_return.gameObject.SetActive(false);
        image = transform.Find("image");
        miaoshu = transform.Find("miaoshu").GetComponent<Text>();
        EventInterface.AddOnEvent(btn_return.gameObject, this.gameObject, "Click", "onClick");
    }

    void OnEnable()
    {
        // On first activation OnEnable runs before Start, so isInit is still false and the parts
        // are found and the image reset here. Later enables skip this, since a completed close
        // tween has already left the image at zero scale.
        if (!isInit)
        {
            transform.GetComponent<Image>().DOFade(0.7f, 0);
            if (image == null)
            {
                image = transform.Find("image");
                btn_return = transform.Find("return");

            }
            image.localScale = Vector3.zero;
        }
        image.DOScale(new Vector3(1f, 1f, 1f), GameManager.sceneAnimTime).SetEase(Ease.OutBack).OnKill(() =>
        {
            btn_return.gameObject.SetActive(true);
        });
    }



    public void show()
    {
        // Does nothing until Start has run init.
        if (!isInit)
        {
            return;
        }
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go!=null)
        {
            string url = "item" + GameManager.cur_level + "/";
            // The description is set before the sprite search, so it shows even when no sprite is
            // found.
            miaoshu.text = readItemData.getMiaoshuInfo(go.name);
            // The lookup falls back in order: item<level>/<name>, then wpl/<name>, then
            // item1/<name>; for level 4 and Key that is item4/Key, wpl/Key, item1/Key.
            Sprite sp = Resources.Load(url + go.name, typeof(Sprite)) as Sprite;
            if (sp==null)
            {
                sp = Resources.Load("wpl/" + go.name, typeof(Sprite)) as Sprite;
            }
            if (sp == null)
            {
                sp = Resources.Load("item" + 1 + "/" + go.name, typeof(Sprite)) as Sprite;
            }
            
            if (sp == null)
            {
                print("没有找到资源"+go.name);
                return;
            }
            
            image = transform.Find("image");
            image.GetComponent<Image>().sprite = sp;
            image.GetComponent<Image>().SetNativeSize();
        }
    }

    public void Click(GameObject go)
    {
        if (go.transform == btn_return)
        {
            btn_return.gameObject.SetActive(false);
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            image.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).OnKill(over);
            
           
        }
    }

    void over()
    {
        gameSceneManager.instance.lastPanel(false, false);
    }
}
