/*
 * A component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class ItemInfoInfo : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
 
}
