/*
 * On every enable, shows each direct child for whose name GameManager.GetEventIsOk returns true
 * and hides the rest. Child names must therefore match the event names GameManager checks.
 */
using UnityEngine;

public class initEventno : MonoBehaviour
{
    void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tr = transform.GetChild(i);

            if(GameManager.GetInstance().GetEventIsOk(tr.name))
            {
                tr.gameObject.SetActive(true);
            }
            else
            {
                tr.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        
    }
}
