using UnityEngine;

/// <summary>
/// No behaviour of its own beyond what baseGuizi provides.
/// </summary>
public class MoveBox : baseGuizi
{
    // Start is called before the first frame update
    void Start()
    {
 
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
