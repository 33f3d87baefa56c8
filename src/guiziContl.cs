/*
 * Drives a close-up panel. Awake defaults root to this transform and finds the "return" button on
 * this object or under root. It defaults levelInGame to GameManager.cur_level, sets each child's
 * visibility from its saved operation state, and can start the opening animation and move the help
 * page. OnEnable repeats the child setup and animation according to their flags. The return button
 * closes through gameSceneManager.lastPanel, after a closing animation when OnEnableAnim is set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class guiziContl : MonoBehaviour
{
    public string CallObjName;
    public string openOverMethod;
    [Tooltip("设置后框架将不自动销毁该特写，默认自动销毁")]
    public bool DontAotoDestory;
    [Tooltip("设置后每次激活都会进行初始化，用于被别的操作影响自己子物体操作等显示与否")]
    public bool OnEnableReInit;

    [Header("被激活时是否需要动画？需要一个root来存放所有操作")]
    public bool OnEnableAnim;
    [Header("打开特写后定位攻略")]
    public int OverChangeHelpPage;
    GameObject CallObj;
    Transform returnBtn;
    public Transform root;
    float startTime;
    bool isInit;
    public int levelInGame;
    Image bgImage;

    Tweener tween;
    private void Awake()
    {
        if (root == null)
        {
            root = transform;
        }
        returnBtn = transform.Find("return");
       
        if (returnBtn == null)
        {
            returnBtn = root.Find("return");
        }
        if (returnBtn == null)
        {
            print("请设置返回按钮");
        }
        NewEventInterface.AddOnEvent(returnBtn, Click);
        isInit = true;
        if (levelInGame == 0)
        {
            levelInGame = GameManager.cur_level;
        }
        initChildRoot();
        if (OnEnableAnim)
        {
            // A zero-duration DOColor makes the background transparent at once, so the fade in
            // showAnim starts from alpha 0.
            this.transform.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), 0);
            bgImage =this.transform.GetComponent<Image>();
            showAnim();
        }

        if(OverChangeHelpPage != 0)
        {
            GameManager.GetInstance().changeCurPage(OverChangeHelpPage);
        }
    }

    void showAnim()
    {
        if(tween !=null)
            tween.Kill();
        // The previous background tween is killed first so an open fade and a close fade never run
        // together.
        tween = bgImage.DOFade(0.7f, 2);
        returnBtn.gameObject.SetActive(false);
        if (root.localScale.x != 0)
            root.localScale = Vector3.zero;
        // DOTween kills a tween when it completes by default, so OnKill shows the return button
        // after the 0.3-second pop-in, and also if the scale tween is cut short.
        root.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).OnKill(()=> {
            returnBtn.gameObject.SetActive(true);
        });
    }

    private void OnEnable()
    {
        if (!isInit) { return; }
        if (OnEnableReInit)
        {
            initChildRoot();
        }
        if (OnEnableAnim)
        {
            showAnim();
        }
    }
    void initChildRoot()
    {
        
        for (int i = 0; i < root.childCount; i++)
        {
            baseGuizi baseg = root.GetChild(i).GetComponent<baseGuizi>();
            // Only children whose baseGuizi has a non-empty saveOpenInfoKey are touched; others
            // keep their current state.
            if (baseg != null && baseg.saveOpenInfoKey != "")
            {
                
                // The state is read for levelInGame and the current scene, falling back to the
                // child's DefaultValue.
                if (SQLManager.GetInstance().GetOPState(baseg.saveOpenInfoKey, levelInGame, GameManager.cur_scene, baseg.DefaultValue))
                {
                    Util.SetActive(root.GetChild(i).gameObject, true);
                }
                else
                {
                    root.GetChild(i).gameObject.SetActive(false);
                    if (baseg.isCanClose)
                    {
                        // Closable children are also scaled to zero so they can grow back in when
                        // shown.
                        root.GetChild(i).localScale = new Vector3(0, 0, 0);
                    }
                }
            }            
        }
    }

    public void Click(Transform tr)
    {
        if(tr == returnBtn)
        {
            if (OnEnableAnim)
            {
                if (tween != null)
                    tween.Kill();
                tween = bgImage.DOFade(0, 0.2f);
                returnBtn.gameObject.SetActive(false);
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                // over runs from OnKill, so the panel leaves only after the 0.2-second shrink ends
                // or the tween is killed.
                root.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).OnKill(over);
                return;
            }
            over();
        }
    }

    public void over()
    {
        gameSceneManager.instance.lastPanel(false, false);
    }
}
