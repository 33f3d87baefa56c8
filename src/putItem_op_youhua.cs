/*
 * Lets the player place inventory items into slots under an "itemRoot" child by clicking a "click"
 * child while one of the named items is selected. Once every child of itemRoot is active, the base
 * class's onOpen runs and later clicks are ignored. Start restores each slot from SQLManager's
 * saved put state, keyed by GetPutItemSaveKey, and Click saves that state after each placement.
 * With putFlyAnim, a copy of the item's icon flies to the button and op11 shows the slot half a
 * second later and runs the completion check; otherwise Click shows the slot and checks at once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class putItem_op_youhua : baseGuizi {
    private Transform click_btn;
    private Transform itemRoot;
    [Header("使用道具的名字")]
    public string[] useItems;
    [Header("使用道具后不销毁道具")]
    public bool 不销毁道具;
    /// <summary>
    /// Filled from useItems in Start; Click tests the selected object's name against it.
    /// </summary>
    private ArrayList useList = new ArrayList();
    /// <summary>
    /// Set once every slot is filled and onOpen has run; from then on Click returns immediately.
    /// </summary>
    private bool isOver;
    public bool putFlyAnim;
    public bool animPut;

    public delegate void EventHandler();

    public event EventHandler cantOPEvent;

    public event EventHandler clickEvent;

    public GameObject noNothingToPutOBJ;

    [Header("如果是多次使用的道具，请设置这个值，和别的地方区分开")]
    public string putItem_itemKey;
    /// <summary>
    /// When true, a Button is added to the click child if it has none, and the handler is
    /// registered under "ButtononClick"; otherwise the default event is used.
    /// </summary>
    public bool IsButtonClick;
    void Start() {

        itemRoot = transform.Find("itemRoot");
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
            string _key = GetPutItemSaveKey(useItems[i]);
            // Blank entries in useItems are skipped. A slot is shown again only if its saved state
            // is true, so placements survive a reload; each item needs a child of itemRoot with
            // exactly its name.
            if (useItems[i] != "" && SQLManager.GetInstance().GetPutItemState(_key, LevelInGame, sceneInGame)) {
                itemRoot.Find(useItems[i]).gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// The key is the item name plus putItem_itemKey when that is set, otherwise plus
    /// saveOpenInfoKey when that is non-empty, otherwise the bare name. Example: item "key",
    /// putItem_itemKey "" and saveOpenInfoKey "A" give "keyA".
    /// </summary>
    string GetPutItemSaveKey(string key) {
        string _key = key;
        if (putItem_itemKey == "") {
            if (saveOpenInfoKey != "") {
                _key += saveOpenInfoKey;
            }
        }
        else {
            _key += putItem_itemKey;
        }
        return _key;
    }
    void Click(Transform tr) {
        if (isOver) return;
        if (tr == click_btn) {
            GameObject _selectOBJ = gameSceneManager.instance.GetSelectOBJ();
            if (_selectOBJ != null && useList.Contains(_selectOBJ.name)) {
                // When the base check fails, the click is consumed and only cantOPEvent is raised.
                if (!GetCanOp()) {
                    if (cantOPEvent != null) {
                        cantOPEvent();
                    }
                    return;
                }
                string _key = GetPutItemSaveKey(_selectOBJ.name);
                // An item already saved as placed is not placed or consumed again.
                if (SQLManager.GetInstance().GetPutItemState(_key, LevelInGame, sceneInGame)) {
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                if (putFlyAnim) {
                    Transform imgTrDang = _selectOBJ.transform.Find("daoju");
                    Transform ItemClone = GameObject.Instantiate(imgTrDang, imgTrDang.position, imgTrDang.rotation, imgTrDang.parent);
                    // Reparented with world position kept, so the copy can travel across the UI
                    // root to the button.
                    ItemClone.SetParent(uiManager.instance.transform, true);
                    // The 0.5 s delay matches the move duration, so the slot appears as the copy
                    // arrives; op11 receives the slot transform.
                    timerManager.GetInstance().addTimer(0.5f, op11, itemRoot.Find(_selectOBJ.name));
                    // The copy is destroyed in OnKill, which DOTween also fires when the tween
                    // completes.
                    ItemClone.DOMove(click_btn.position, 0.5f).OnKill(delegate () {
                        DestroyObject(ItemClone.gameObject);//销毁时执行  
                    });
                }
                else {
                    itemRoot.Find(_selectOBJ.name).gameObject.SetActive(true);
                    if (animPut && itemRoot.Find(_selectOBJ.name).GetComponent<Image>() != null) {
                        // Alpha and scale are set to 0 instantly, then the slot grows with an
                        // OutBack ease and fades in over 0.3 s.
                        itemRoot.Find(_selectOBJ.name).GetComponent<Image>().DOFade(0, 0);
                        itemRoot.Find(_selectOBJ.name).DOScale(0, 0);
                        itemRoot.Find(_selectOBJ.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                        itemRoot.Find(_selectOBJ.name).GetComponent<Image>().DOFade(1, 0.3f);
                    }
                }
                // In the fly path this check is left to op11, because the slot is not active yet.
                if (!putFlyAnim) {
                    if (checkIsOk()) {
                        if (animPut) {
                            // The 0.5 s delay lets the 0.3 s pop-in finish before over calls
                            // onOpen.
                            timerManager.GetInstance().addTimer(0.5f, over);
                        }
                        else {
                            onOpen();
                            isOver = true;
                        }
                    }
                }
                // With 不销毁道具 set, the item stays in the inventory.
                if (!不销毁道具) {
                    gameSceneManager.instance.useItem(_selectOBJ.name);
                }
                // Saved at once, even while the fly animation is still pending.
                SQLManager.GetInstance().ChangePutItemState(_key, LevelInGame, sceneInGame, true);
            }
            else {
                if (clickEvent != null)
                    clickEvent();
                if (noNothingToPutOBJ != null) {
                    noNothingToPutOBJ.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Timer callback from Click; tr1 is the slot transform. It repeats the pop-in and completion
    /// steps of the non-fly path.
    /// </summary>
    void op11(int id, object tr1) {
        //用于生成飞行后的正式物品。
        Transform tr = (Transform)tr1;
        tr.gameObject.SetActive(true);
        if (animPut && tr.GetComponent<Image>() != null) {
            tr.GetComponent<Image>().DOFade(0, 0);
            tr.DOScale(0, 0);
            tr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
            tr.GetComponent<Image>().DOFade(1, 0.3f);
        }
        if (checkIsOk()) {
            if (animPut) {
                timerManager.GetInstance().addTimer(0.3f, over);
            }
            else {
                onOpen();
                isOver = true;
            }
        }
    }
    void over(int ID, object obj) {
        onOpen();
        isOver = true;
    }
    /// <summary>
    /// True only when every child of itemRoot is active, including children not named in useItems;
    /// with no children it returns true.
    /// </summary>
    bool checkIsOk() {

        for (int i = 0; i < itemRoot.childCount; i++) {
            if (!itemRoot.GetChild(i).gameObject.activeSelf) {
                return false;
            }
        }
        return true;
    }

}
