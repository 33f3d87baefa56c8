/*
 * Lets the player hand collected items to a figure. Clicking btn with the car, sun, rainbow or
 * monster selected flies a copy of that item to btn, reveals the child of itemRoot with the same
 * name and records which children are shown. Only the car also runs OtherCheck. The shown set is
 * kept as a comma-separated name list under "g7_toGirl" and restored in Start.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class g7_toGirl : baseGuizi
{
    public Transform btn;
    public Transform itemRoot;
    public Transform nothingToPutOpen;

    // Start is called before the first frame update
    void Start()
    {
        NewEventInterface.AddOnEvent(btn, click);
        string saved = GetOtherInfo("g7_toGirl");
        if (!saved.Equals(""))
        {
            // saveValue ends every name with a comma, so "g7_car,g7_sun," splits into three parts,
            // and the trailing empty part is skipped below.
            string[] names = saved.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                if (!names[i].Equals(""))
                {
                    itemRoot.Find(names[i]).gameObject.SetActive(true);
                }
            }
        }
    }

    private void OnEnable()
    {
        base.OnEnable();
    }

    private void click(Transform go)
    {
        GameObject seleOBJ = gameSceneManager.instance.GetSelectOBJ();
        
        if(seleOBJ != null){
            if (seleOBJ.name.Equals("g7_car"))
            {
                putItem(seleOBJ);
                OtherCheck();
                return;
            } else if(seleOBJ.name.Equals("g7_sun")||seleOBJ.name.Equals("g7_rainbow")||seleOBJ.name.Equals("g7_monster")){
                putItem(seleOBJ);
                return;
            }
        }
        
        // When nothing usable is selected, the hint only appears while the car has not been
        // delivered.
        if (!itemRoot.Find("g7_car").gameObject.activeSelf)
        {
            nothingToPutOpen.gameObject.SetActive(true);
        }
    }

    private void putItem(GameObject seleOBJ)
    {
        Transform item = seleOBJ.transform.Find("daoju");
        // The copy keeps its world position under the UI root and flies to btn over 0.5 s; when
        // its tween ends, it saves the shown set and is destroyed.
        Transform ItemClone = Instantiate(item, item.transform.position, item.transform.rotation, item.parent);
        ItemClone.SetParent(uiManager.instance.transform,true);
        timerManager.GetInstance().addTimer(0.5f,op11,itemRoot.Find(seleOBJ.name));
        ItemClone.DOMove(btn.transform.position, 0.5f).OnKill(() =>
        {
            saveValue();
            Destroy(ItemClone.gameObject);
        });
        gameSceneManager.instance.useItem(seleOBJ.name,true);
    }

    private void op11(int id, object tr1)
    {
        Transform tr = (Transform)tr1;
        tr.gameObject.SetActive(true);
        // Zero-length tweens start the item invisible and at scale 0, and it then grows back with
        // an overshoot and fades in over 0.3 s.
        tr.GetComponent<Image>().DOFade(0, 0f);
        tr.DOScale(0, 0f);
        tr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
        tr.GetComponent<Image>().DOFade(1, 0.3f);
    }

    private void saveValue()
    {
        string saved = "";
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (itemRoot.GetChild(i).gameObject.activeSelf)
            {
                saved += itemRoot.GetChild(i).name + ",";
            }
        }
        SetOtherInfo("g7_toGirl", saved);
    }

}
