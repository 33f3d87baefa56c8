using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class destoryOtherOBJ : MonoBehaviour
{

    public GameObject obj;
    // Use this for initialization
    void Start()
    {
        // OverCB goes to obj before it is destroyed, and SendMessage needs a receiver for OverCB
        // on obj. Destroy removes obj at the end of the frame.
        obj.SendMessage("OverCB");
        Object.Destroy(obj);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
