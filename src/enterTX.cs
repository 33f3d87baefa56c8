/*
 * Each activation shows the panel named str, then deactivates this object.
 */
using UnityEngine;

public class enterTX : MonoBehaviour
{
    public string str;
    void OnEnable()
    {
        gameSceneManager.instance.showPanel(str, true, false);
        gameObject.SetActive(false);
    }

    void Update()
    {

    }
}
