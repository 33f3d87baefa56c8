/*
 * Calls the inherited onOpen once when the component starts; Awake and OnEnable only forward to
 * the base class.
 */
using UnityEngine;

public class AddCLP : baseGuizi
{
    public string itemName;
    void Start()
    {
        onOpen();
    }

    void OnEnable()
    {
        base.OnEnable();
    }

    private void Awake()
    {
        base.Awake();
    }

}
