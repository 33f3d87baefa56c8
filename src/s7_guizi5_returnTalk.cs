/*
 * When this object is disabled, shows the child btn_10 of the global scene7 object, if
 * gameSceneManager finds it.
 */
using UnityEngine;

public class s7_guizi5_returnTalk : MonoBehaviour
{
    private void OnDisable()
    {
        GameObject go = gameSceneManager.instance.FindGlobalOBJ("scene7");
        if (go)
        {
            go.transform.Find("btn_10").gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
