/*
 * Calls onOpen whenever the "click" child is clicked while the selected object's name is in
 * useItems. Nothing is saved, consumed or locked, so repeated clicks call onOpen again.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class shifoushiyongchuzi : baseGuizi {
    private Transform click_btn;
    [Header("使用道具的名字")]
    public string[] useItems;
    private ArrayList useList = new ArrayList();
    /// <summary>
    /// When true, a Button is added if missing and the handler is registered under "ButtononClick".
    /// </summary>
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
        for (int i = 0; i < useItems.Length; i++) {
            useList.Add(useItems[i]);
        }
    }

    void Click(Transform tr) {
        if (tr == click_btn) {
            GameObject _selectOBJ = gameSceneManager.instance.GetSelectOBJ();
            // Other selections are ignored without any feedback.
            if (_selectOBJ != null && useList.Contains(_selectOBJ.name)) {
                onOpen();
            }
        }
    }
}
