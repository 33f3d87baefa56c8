/*
 * Runs a claw machine. A coin dropped on putCoin lights the machine, the arrows then slide both
 * claw parts sideways, and ok plays a timed grab that may lift one prize. A grabbed prize ends
 * hidden under items and unlocks a numbered button in the current scene. The light is the shared
 * state: putCoin refuses while it is on, the arrows move nothing while it is off, and a grab turns
 * it off. Hidden prize names are saved under "g7_wawaji" and hidden again on each enable.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class g7_wawaji : baseGuizi
{
    public Transform left;
    public Transform right;
    public Transform ok;
    public Transform items;
    public Transform gan1;
    public Transform gan2;
    public Transform light;
    public Transform putCoin;

    private bool control = false;
    
    // Start is called before the first frame update
    void Start()
    {
        NewEventInterface.AddOnEvent(left, move, "onPress");
        NewEventInterface.AddOnEvent(right, move, "onPress");
        NewEventInterface.AddOnEvent(left, moveEnd, "onUp");
        NewEventInterface.AddOnEvent(right, moveEnd, "onUp");
        NewEventInterface.AddOnEvent(ok, click);
        NewEventInterface.AddOnEvent(putCoin, putClick);
        // Unity already calls OnEnable before Start, so the restore runs twice on first
        // activation; the second run only hides the same children again.
        OnEnable();
    }
    private void OnEnable()
    {
        string a = GetOtherInfo("g7_wawaji");
        if (!a.Equals(""))
        {
            string[] aa = a.Split(',');
            for (int i = 0; i < aa.Length; i++)
            {
                if (!aa[i].Equals(""))
                {
                    items.Find(aa[i]).gameObject.SetActive(false);
                }
            }
        }
    }

    private void putClick(Transform go)
    {
        if (light.gameObject.activeSelf)
        {
            return;
        }
        GameObject seleOBJ = gameSceneManager.instance.GetSelectOBJ();
        if(seleOBJ!=null && seleOBJ.name.Equals("g7_coin")){
            GameManager.GetInstance().changeCurPage(6);
            Transform item = seleOBJ.transform.Find("daoju");
            Transform ItemClone = Instantiate(item, item.transform.position, item.transform.rotation, item.parent);
            ItemClone.SetParent(uiManager.instance.transform,true);
            ItemClone.DOMove(go.transform.position, 0.5f).OnKill(() =>
            {
                light.gameObject.SetActive(true);
                Destroy(ItemClone.gameObject);
            });;
            gameSceneManager.instance.useItem(seleOBJ.name,true);
        }
    }

    private void move(Transform go)
    {
        // The arrow's first child is hidden while pressed and shown again by moveEnd, even when
        // the light is off.
        go.GetChild(0).gameObject.SetActive(false);
        if (!light.gameObject.activeSelf)
        {
            return;
        }
        // The bound is checked before the step, so the claw can pass -175 or 183 by up to one
        // step.
        if (go == left && gan1.localPosition.x >= -175)
        {
            gan1.localPosition += new Vector3(-1, 0) * Time.deltaTime * 100;
            gan2.localPosition += new Vector3(-1, 0) * Time.deltaTime * 100;
        }
        else
        {
            if (go == right && gan1.localPosition.x <= 183)
            {
                gan1.localPosition += new Vector3(1, 0) * Time.deltaTime * 100;
                gan2.localPosition += new Vector3(1, 0) * Time.deltaTime * 100;
            }
        }
    }

    void moveEnd(Transform go)
    {
        go.GetChild(0).gameObject.SetActive(true);
    }

    
    void click(Transform go)
    {
        // A press while a grab is still running does nothing; a coin put in meanwhile stays in.
        if (control)
            return;
        // Timeline after the press: 0.2 s wait, lower the claws for 1 s, pick and raise for 1 s,
        // slide to x = -175 for 1 s, drop the prize for 0.5 s, then finish, 3.7 s in all.
        Sequence sq= DOTween.Sequence();
        go.GetChild(0).gameObject.SetActive(false);
        sq.AppendInterval(0.2f);
        // With no coin, the button only pops back after 0.2 s, and the light is already off here.
        if (light.gameObject.activeSelf==false)
        {
            sq.AppendCallback((() =>
            {
                go.GetChild(0).gameObject.SetActive(true);
                light.gameObject.SetActive(false);
            }));
            return;
        }
        // Consumes the coin up front; control stays set until the grab has ended.
        control = true;
        light.gameObject.SetActive(false);
        sq.AppendCallback((() =>
        {
            go.GetChild(0).gameObject.SetActive(true);
            heidRetuenBtn();
            gan1.DOLocalMoveY(150f, 1);
            gan2.DOLocalMoveY(150f, 1);
        }));
        sq.AppendInterval(1f);
        sq.AppendCallback((() =>
        {
            // The ranges are tested in order on gan1's x. At x = 60 the car is taken while it is
            // there; once the car is gone, the same x takes the monster.
            float x = gan1.localPosition.x;
            if (x >= -39 && x <= 0 && items.Find("sun").gameObject.activeSelf)
            {
                // Reparenting to gan1 makes the prize move with the raise and slide that follow.
                items.Find("sun").SetParent(gan1);
                openGetItemBtn("3");
            } else if (x >= 46 && x <= 75 && items.Find("car").gameObject.activeSelf)
            {
                GameManager.GetInstance().changeCurPage(7);
                items.Find("car").SetParent(gan1);
                openGetItemBtn("5");
            } else if (x >= 51 && x <= 86 && items.Find("car").gameObject.activeSelf==false && items.Find("monster").gameObject.activeSelf)
            {
                items.Find("monster").SetParent(gan1);
                openGetItemBtn("4");
            }
            else if (x >= 123 && x <= 165 && items.Find("rainbow").gameObject.activeSelf)
            {
                items.Find("rainbow").SetParent(gan1);
                openGetItemBtn("6");
            }
            
            gan1.DOLocalMoveY(395, 1f);
            gan2.DOLocalMoveY(395, 1f);
        }));
        sq.AppendInterval(1f);
        sq.AppendCallback((() =>
        {
            gan1.DOLocalMoveX(-175, 1f);
            gan2.DOLocalMoveX(-175, 1f);
        }));
        sq.AppendInterval(1f);
        sq.AppendCallback((() =>
        {
            // The grabbed prize is taken to be gan1's first child; if gan1 has no children, the
            // drop is skipped.
            if (gan1.childCount > 0)
            {
                gan1.GetChild(0).DOLocalMoveY(-405, 0.5f);
                gan1.GetChild(0).GetComponent<Image>().DOFade(0, 0.5f);
            }
        }));
        sq.AppendInterval(0.5f);
        sq.AppendCallback((() =>
        {
            // The prize ends inactive under items again, which is what saveValue records as taken.
            control = false;
            if (gan1.childCount > 0)
            {
                gan1.GetChild(0).gameObject.SetActive(false);
                gan1.GetChild(0).SetParent(items);
            }
            
            Debug.Log(11111);
            showRetuenBtn();
            saveValue();
        }));
    }
    
    

    private void openGetItemBtn(string btnIndex)
    {
        // btnIndex must parse as an integer, and the grab passes "3" to "6". The unlock is stored
        // first, and the scene button is only switched on if that scene object exists now.
        SQLManager.GetInstance().addCanOpenName(btnIndex,sceneInGame,LevelInGame);
        GameObject sceneOBJ = gameSceneManager.instance.FindGlobalOBJ("scene" + sceneInGame);
        if (sceneOBJ != null)
        {
            sceneOBJ.GetComponent<scenePanel_common>().opBtnSetActive(int.Parse(btnIndex), true);
        }
    }
    
    private void saveValue()
    {
        string a = "";
        for (int i = 0; i < items.childCount; i++)
        {
            // Inactive children are the taken prizes, written as "sun,car," with a trailing comma
            // that OnEnable skips.
            if (items.GetChild(i).gameObject.activeSelf == false)
            {
                a += items.GetChild(i).name + ",";
            }
        }
        SetOtherInfo("g7_wawaji", a);
    }
    
}
