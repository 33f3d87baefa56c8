/*
 * Sets the PlayerPrefs flag "lookBoos4" to 1 whenever this component starts.
 */
using UnityEngine;

public class lookBoos4 : MonoBehaviour
{
    void Start()
    {
        PlayerPrefs.SetInt("lookBoos4", 1);
    }

    void Update()
    {
        
    }
}
