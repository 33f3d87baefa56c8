/*
 * Sends "Click1" with this transform to the parent on mouse release.
 */
using UnityEngine;

public class btnClick_one : MonoBehaviour
{
    private void OnMouseUp()
    {
        transform.parent.SendMessage("Click1", transform);
    }
}
