/*
 * A popup that shows an enlarged sprite for the selected scene object. Start finds the return
 * button and image, loads the sprite and wires the button to Click. Each enable grows the image
 * from zero scale and reveals the return button when done, and return shrinks the image and goes
 * back a panel.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class common_show_look : MonoBehaviour
{
    private Transform btn_return;

    private Transform image;

    private bool isInit;
    // Use this for initialization
    void Start()
    {
        btn_return = transform.Find("return");
        btn_return.gameObject.SetActive(false);
        image = transform.Find("image");
        show();
        EventInterface.AddOnEvent(btn_return.gameObject, this.gameObject, "Click", "onClick");
    }

    void OnEnable()
    {
        // isInit stays false in this class, so every enable sets the backdrop alpha to 0.7 and
        // restarts the image from zero scale. On first activation this runs before Start, hence
        // the lookups here.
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
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go != null)
        {
            // Only names containing LookItem load a sprite, from the Resources path
            // item<level>/<name>; level 3 and LookItem2 give item3/LookItem2.
            if (go.name.Contains("LookItem"))
            {
                Sprite sp = Resources.Load("item" + GameManager.cur_level + "/" + go.name, typeof(Sprite)) as Sprite;
                if (sp == null)
                {
                    print("没有找到资源" + go.name);
                    return;
                }

                image = transform.Find("image");
                image.GetComponent<Image>().sprite = sp;
                image.GetComponent<Image>().SetNativeSize();
            }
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
