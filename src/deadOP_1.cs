using UnityEngine;

/// <summary>
/// Holds DeadName and otherwise only runs the base lifecycle.
/// </summary>
public class deadOP_1 : baseGuizi
{
    // Start is called before the first frame update
    public string DeadName;
    void Start()
    {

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
