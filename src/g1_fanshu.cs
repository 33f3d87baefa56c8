/*
 * Runs a spot that takes one particular item. If the item was placed earlier in this level and
 * scene, Start shows it under itemRoot and clicks just open. Otherwise, clicking while that item
 * is selected flies a copy of its daoju child to the click point, records the placement, consumes
 * the item, and after 0.5 s shows the placed item and sets hasZhi. Any other click opens through
 * openGuizi, which checks GetCanOp.
 */
using UnityEngine;
using DG.Tweening;

public class g1_fanshu : baseGuizi
{
    Transform clickBtn;
	Transform itemRoot;

    public bool heidByClickBtn;

    public bool isBtnClick;

    public string useItemName;

    public string put_Over_change_string;

    bool hasZhi;


    void Start()
    {
        clickBtn = transform.Find("click");
        itemRoot = transform.Find("itemRoot");

        // isBtnClick only changes how the click is registered, passing an extra event name; both
        // ways end in Click.
        if(isBtnClick)
            NewEventInterface.AddOnEvent(clickBtn, Click,"ButtononClick");
        else
            NewEventInterface.AddOnEvent(clickBtn, Click);

        // The stored placement state is checked only when a name is given, and it decides whether
        // the placed item shows up at once.
        if(useItemName !="" && SQLManager.GetInstance().GetPutItemState(useItemName, LevelInGame, sceneInGame))
        {
            hasZhi = true;
            
            itemRoot.Find(useItemName).gameObject.SetActive(true);
        }
    }

    public void Click(Transform tr)
    {
        if(tr == clickBtn)
        {
            useZhi();
        }
    }

    void openGuizi()
    {
        if(GetCanOp())
            onOpen();
    }

    void useZhi()
    {
        if(hasZhi)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

            openGuizi();
        }
        else
        {
            GameObject seleOBJ = gameSceneManager.instance.GetSelectOBJ();

            if(null != seleOBJ && useItemName == seleOBJ.name)
			{
                Transform go = seleOBJ.transform;
                    //克隆一份出来
				Transform daoju = go.transform.Find("daoju");
				// The copy is created under the uiManager object, moved under this one, and
				// tweened in local space to the click button's position. It is destroyed when the
				// tween ends.
				Transform ItemClone = GameObject.Instantiate(daoju,daoju.position,daoju.rotation,uiManager.instance.transform);
				ItemClone.SetParent(this.transform,false);

				// The matching child of itemRoot appears, and hasZhi is set, only after the 0.5 s
				// timer fires op11.
				timerManager.GetInstance().addTimer(0.5F, op11,itemRoot.Find(go.name));

				ItemClone.DOLocalMove(clickBtn.localPosition,0.5f).OnKill(()=>{
					GameObject.DestroyObject(ItemClone.gameObject);
				});

                

                SQLManager.GetInstance().ChangePutItemState(seleOBJ.name,LevelInGame,sceneInGame,true);

                gameSceneManager.instance.useItem(seleOBJ.name);

                if(put_Over_change_string!="")
                {
                    // The text is split on commas, and its first three parts are read as integers
                    // for SaveOverGuiZi with a 1. int.Parse throws on a part that is not a number,
                    // and fewer than three parts throws an index error.
                    string[] over_Guizi_strings = put_Over_change_string.Split(',');

                    for (int i = 0; i < over_Guizi_strings.Length; i++)
                    {
                        SQLManager.GetInstance().SaveOverGuiZi(int.Parse(over_Guizi_strings[0]),int.Parse(over_Guizi_strings[1]),int.Parse(over_Guizi_strings[2]),1);
                    }
                }

			}
			else
			{
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

                openGuizi();
			}
        }
    }

    /// <summary>
    /// Timer callback; the object argument is the itemRoot child passed to addTimer.
    /// </summary>
    void op11(int id,object tr1)
    {
        ((Transform)tr1).gameObject.SetActive(true);

        hasZhi = true;
    }
}
