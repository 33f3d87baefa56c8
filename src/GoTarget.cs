/*
 * Copies target's world position to this object every frame.
 */
using UnityEngine;

public class GoTarget : MonoBehaviour
{
    public Transform target;
    void Start()
    {
        
    }

    void Update()
    {
        transform.position = target.position;
    }
}
