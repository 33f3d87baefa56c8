/*
 * Gives the player the g7_coin once: a click on btn while the inventory lacks it hands the coin
 * over, marks it collected for this level and runs OtherCheck.
 */
using System;
using UnityEngine;

public class g7_getcoin : baseGuizi
{
    public Transform coin;
    public Transform btn;
    
    // Start is called before the first frame update
    void Start()
    {
        NewEventInterface.AddOnEvent(btn, click);
    }

    private void click(Transform go)
    {
        if (SQLManager.GetInstance().GetInventory().Contains("g7_coin") == false)
        {
            gameSceneManager.instance.getItem(coin, "g7_coin", 1);
            SQLManager.GetInstance().ChangeGetItemState("g7_coin", LevelInGame, true);
            OtherCheck();
        }
    }

}
