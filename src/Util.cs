/*
 * Null-tolerant SetActive helpers that call GameObject.SetActive only when the state actually
 * changes. The Transform overload dereferences its argument before that null check.
 */
using UnityEngine;
public class Util {
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null)
            return;
        if(go.activeSelf != state)
        {
            go.SetActive(state);
        }
    }
    public static void SetActive(Transform go, bool state)
    {
        SetActive(go.gameObject, state);
    }
}
