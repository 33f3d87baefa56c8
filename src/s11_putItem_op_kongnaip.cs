/*
 * Accepts only a selected object named "g1_s11_knnp". Clicking the "click" child flies a copy of
 * that object's "daoju" icon to the button over 0.5 s. When that tween is killed, it runs onOpen,
 * consumes the item and destroys the copy. A canUse flag blocks new uses for 2 s after each one;
 * nothing is saved and isOver is never set here, so the handler can act again after the cool-down.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class s11_putItem_op_kongnaip : baseGuizi {
    private Transform click_btn;
    [Header("使用道具的名字")]
    public string useItem;
    private bool isOver;
    public bool putFlyAnim;
    public bool animPut;
    /// <summary>
    /// Cleared on each accepted click and set back by a 2-second timer, which keeps overlapping
    /// flights from starting.
    /// </summary>
    private bool canUse = true;
    public delegate void EventHandler();

    public event EventHandler cantOPEvent;

    public event EventHandler clickEvent;

    public GameObject noNothingToPutOBJ;

    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;
    public bool IsButtonClick;
    void Start() {
        click_btn = transform.Find("click");
        if (IsButtonClick) {
            if (click_btn.GetComponent<Button>() == null) {
                click_btn.gameObject.AddComponent<Button>();
            }
            NewEventInterface.AddOnEvent(click_btn, Click, "ButtononClick");
        }
        else {
            NewEventInterface.AddOnEvent(click_btn, Click);
        }
    }

    void Click(Transform tr) {
        if (isOver) return;
        if (tr == click_btn) {
            GameObject _selectOBJ = gameSceneManager.instance.GetSelectOBJ();
            if (_selectOBJ != null && "g1_s11_knnp" == _selectOBJ.name) {
                if (!GetCanOp()) {
                    if (cantOPEvent != null) {
                        cantOPEvent();
                    }
                    return;
                }
                if (!canUse) {
                    return;
                }
                canUse = false;
                timerManager.GetInstance().addTimer(2f,(timerID,userData)=> {
                    canUse = true;
                });
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                Transform imgTrDang = _selectOBJ.transform.Find("daoju");
                Transform ItemClone = GameObject.Instantiate(imgTrDang, imgTrDang.position, imgTrDang.rotation, imgTrDang.parent);
                ItemClone.SetParent(uiManager.instance.transform, true);
                // onOpen and useItem run in OnKill, so they happen when the 0.5 s move ends, or
                // earlier if the tween is killed, not at click time.
                ItemClone.DOMove(click_btn.position, 0.5f).OnKill(delegate () {
                    onOpen();
                    gameSceneManager.instance.useItem(_selectOBJ.name);
                    DestroyObject(ItemClone.gameObject);//销毁时执行  
                    
                });
            }
            else {
                // Any other selection, or none, raises clickEvent and shows noNothingToPutOBJ.
                if (clickEvent != null)
                    clickEvent();
                if (noNothingToPutOBJ != null) {
                    noNothingToPutOBJ.gameObject.SetActive(true);
                }
            }
        }
    }
}
