/*
 * Base for completion conditions: Awake registers Check in the NodeCompletionChecks of the
 * NodeController on the same object, throwing if the controller is absent, and Check receives that
 * controller.
 */
using UnityEngine;

[RequireComponent(typeof(NodeController))]
public abstract class NodeCompletionCheck : MonoBehaviour
{
    public void Awake()
    {
        var controller = transform.GetComponent<NodeController>();

        if (controller)
        {
            controller.NodeCompletionChecks.Add(this.Check);
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }

    public abstract bool Check(NodeController controller);
}
