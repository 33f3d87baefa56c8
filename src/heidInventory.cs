/*
 * Hides the inventory through uiManager on Start, then calls the inherited onOpen.
 */
using UnityEngine;
using DG.Tweening;

public class heidInventory : baseGuizi
{
    void Start()
    {
        uiManager.instance.heidInventory();
        onOpen();
    }

    private void OnEnable()
    {
        base.OnEnable();
    }
    private void Awake()
    {
        base.Awake();
    }
}
