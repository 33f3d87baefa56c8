/*
 * On enable, sets CurrentAmount to zero on CanScript's instance when itemName is 1, or on
 * ShampooScript's instance when it is 2; any other value does nothing.
 */
using UnityEngine;

public class clearWaterData : MonoBehaviour
{
    public int itemName;

    void OnEnable()
    {
        if (itemName == 1)
        {
            CanScript.Instance.CurrentAmount = 0;
            return;
        }
        if (itemName == 2)
        {
            ShampooScript.Instance.CurrentAmount = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
