/*
 * Runs a popup panel: on wake and on each enable the root child grows from zero scale with an
 * overshoot ease, and the return button appears only when that tween ends. The return button
 * shrinks the root, then gameSceneManager goes back a panel. Setup can send the openOverMethod
 * message to another panel, and it shows or hides keyed baseGuizi children from saved state.
 * PanelManager.isUiShow is raised on enable and cleared on disable.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Event_guiziContl : MonoBehaviour
{
    public string CallObjName;
    public string openOverMethod;
    private GameObject CallObj;

    private Transform returnBtn;
    private Transform root;
    private float startTime;
    private bool isInit;
    public int levelInGame;
    /// <summary>
    /// When true, the root keeps its current scale instead of being reset to zero, and closing
    /// skips the shrink.
    /// </summary>
    public bool isScaleZero = false;
    public bool OnEnableReInit = false;
    void Awake()
    {

        returnBtn = transform.Find("return");
        // The button stays inactive until the scale-in tween ends, so it cannot be clicked
        // mid-animation.
        returnBtn.gameObject.SetActive(false);
        root = transform.Find("root");
        if (!isScaleZero)
        {
            root.localScale = Vector3.zero;
        }
        NewEventInterface.AddOnEvent(returnBtn, Click);
        if (openOverMethod != "")
        {
            CallObj = PanelManager.GetInstance().GetPanel(CallObjName).gameObject;
            if (CallObj == null)
            {
                print("没有找到需要调用的物体");
            }
            else
            {
                CallObj.SendMessage(openOverMethod);
            }
        }
        // OnKill runs when the tween finishes or is killed, which is where the return button
        // reappears.
        root.DOScale(new Vector3(1f, 1f, 1f), GameManager.sceneAnimTime).SetEase(Ease.OutBack).OnKill(() =>
        {
            returnBtn.gameObject.SetActive(true);
        });
        initChildRoot();

    }

    void OnEnable()
    {
        PanelManager.isUiShow = true;
        if (!isInit)
        {
            PanelManager.isUiShow = true;
            transform.GetComponent<Image>().DOFade(0.7f, 0);
            if (root == null)
            {
                root = transform.Find("root");
                returnBtn = transform.Find("return");
            }
            if (!isScaleZero)
            {
                root.localScale = Vector3.zero;
            }
            // Set on the first enable, so later enables skip the backdrop fade and the reset to
            // zero scale.
            isInit = true;
        }
        
        if (OnEnableReInit)
        {
            initChildRoot();
        }
        
        root.DOScale(new Vector3(1f, 1f, 1f), GameManager.sceneAnimTime).SetEase(Ease.OutBack).OnKill(() =>
        {
            returnBtn.gameObject.SetActive(true);
        });
    }

    private void initChildRoot()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            baseGuizi sc = root.GetChild(i).GetComponent<baseGuizi>();

            if (sc != null)
            {
                // Children with an empty key are left as they are. Keyed children get their active
                // state from SQLManager.GetOPState for levelInGame, with DefaultValue passed
                // along.
                if (sc.saveOpenInfoKey != "")
                {
                    sc.isItemPanelShow = true;
                    // A levelInGame of 0 means unset, so the current level is taken once and kept
                    // for later calls.
                    if (levelInGame==0)
                    {
                        levelInGame = GameManager.cur_level;
                    }
                    if (SQLManager.GetInstance().GetOPState(sc.saveOpenInfoKey, levelInGame, 0, sc.DefaultValue))
                    {
                        Util.SetActive(root.GetChild(i).gameObject, true);
                    }
                    else
                    {
                        Util.SetActive(root.GetChild(i).gameObject, false);
                    }
                }
                
            }
        }
    }

    public void Click(Transform tr)
    {
        if (tr == returnBtn)
        {
            returnBtn.gameObject.SetActive(false);
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            if (!isScaleZero)
            {
                root.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).OnKill(over);
            }
            else
            {
                // With isScaleZero, a zero-length tween to full scale still routes through OnKill,
                // so over runs without a shrink.
                root.DOScale(new Vector3(1f, 1f, 1f), 0f).SetEase(Ease.InBack).OnKill(over);
            }

        }
    }

    void over()
    {
        gameSceneManager.instance.lastPanel(false, false);
    }

    private void OnDisable()
    {
        PanelManager.isUiShow = false;
    }
}
