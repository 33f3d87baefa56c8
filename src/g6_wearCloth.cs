/*
 * Checks, 1.8 s after the object is shown, whether the inventory holds every name in itemsList. If
 * any name is missing, the object passes the last character of its name to addDontCanOpenName and
 * hides. Otherwise a copy of each item's icon flies from the item bar to this object and fades,
 * and every item is used. 1.5 s later, OtherCheck runs, the same addDontCanOpenName call is made,
 * and the object hides.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class g6_wearCloth : baseGuizi
{
    ArrayList items = new ArrayList();
    public string[] itemsList;
    int checkTimer;
    void Start()
    {
        OnEnable();
    }
    private void OnEnable()
    {
        // Delays the check 1.8 s; Start calls OnEnable too, so a check still waiting is cancelled
        // first and the first showing checks once.
        timerManager.GetInstance().cancelTimer(checkTimer);
        checkTimer = timerManager.GetInstance().addTimer(1.8f, check);
    }

    void check(int id1,object obj1)
    {
        for (int i = 0; i < itemsList.Length; i++)
        {
            // items is appended from itemsList on each call.
            items.Add(itemsList[i]);
        }
        ArrayList invs = SQLManager.GetInstance().GetInventory();
        for (int i = 0; i < items.Count; i++)
        {
            if (!invs.Contains(items[i]))
            {
                // name[name.Length - 1] is the last character of this GameObject's name.
                SQLManager.GetInstance().addDontCanOpenName(name[name.Length - 1].ToString(), sceneInGame,LevelInGame);
                gameObject.SetActive(false);
                return;
            }
        }

        Transform itemRoot = uiManager.instance.transform.Find("itemRoot/root/Viewport/root");

        Sequence seq = DOTween.Sequence();
        for (int i = 0; i < items.Count; i++)
        {
            Transform daojuBase = itemRoot.Find((string)items[i]).Find("daoju");

            // The copy starts on top of the icon, then moves under the UI root with its world
            // position kept, so it can fly to this object over 0.5 s.
            Transform ItemClone = Instantiate(daojuBase, daojuBase.position, daojuBase.rotation, daojuBase.parent);

            ItemClone.SetParent(uiManager.instance.transform, true);

            ItemClone.DOMove(transform.position, 0.5f);

            // The fade starts once the 0.5 s flight ends and lasts 1 s.
            timerManager.GetInstance().addTimer(0.5f, (id, obj) =>
            {
                ItemClone.GetComponent<Image>().DOFade(0, 1);
            });
        }

        for (int i = 0; i < items.Count; i++)
        {
            gameSceneManager.instance.useItem((string)items[i], true);
        }
        // The 1.5 s wait covers the flight and the fade before the object hides.
        seq.AppendInterval(1.5f);
        seq.AppendCallback(
            () =>
            {
                OtherCheck();
                SQLManager.GetInstance().addDontCanOpenName(name[name.Length - 1].ToString(), sceneInGame,LevelInGame);
                gameObject.SetActive(false);
            }
            );
    }
    
}
