/*
 * Keeps this object on target's position and rotation in both Update and FixedUpdate, and counters
 * scaleTarget's x scale by taking its reciprocal.
 */
using UnityEngine;

public class PosTarget : MonoBehaviour
{

    public Transform target;
    public Transform scaleTarget;
    void Start()
    {
    }

    void Update()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
        // Reciprocal of the x scale, capped at 100 below 0.01: 0.5 gives 2, and 0.01 gives exactly
        // 100, so the two branches meet.
        if (scaleTarget.localScale.x >= 0.01f)
        {
            transform.localScale = new Vector3(1 / scaleTarget.localScale.x, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(100, 1, 1);
        }
    }
    private void FixedUpdate()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
        if (scaleTarget.localScale.x >= 0.01f)
        {
            transform.localScale = new Vector3(1 / scaleTarget.localScale.x, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(100, 1, 1);
        }
    }
   
}
