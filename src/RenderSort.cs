/*
 * On start, puts this Renderer on the sortName sorting layer at order sortId.
 */
using UnityEngine;

public class RenderSort : MonoBehaviour
{

    public string sortName;
    public int sortId;
    void Start()
    {
        GetComponent<Renderer>().sortingLayerName = sortName;
        GetComponent<Renderer>().sortingOrder = sortId;
    }

}
