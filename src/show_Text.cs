/*
 * Sets this object's Text, once in Start, to the string otherInfo.getInfo returns for id.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class show_Text : MonoBehaviour
{

    /// <summary>
    /// 资源id
    /// </summary>
    public int id;

    void Start()
    {
        transform.GetComponent<Text>().text = otherInfo.getInfo(id);
    }

    void Update()
    {

    }
}
