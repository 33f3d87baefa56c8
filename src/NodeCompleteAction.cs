/*
 * Base for async completion reactions: Awake subscribes OnComplete to the CompleteAction of the
 * NodeController on the same object and throws when no controller is found.
 */
using UnityEngine;
using System.Threading.Tasks;

[RequireComponent(typeof(NodeController))]
public abstract class NodeCompleteAction : MonoBehaviour
{

    public NodeController controller
    {
        get { return transform.GetComponent<NodeController>(); }
    }

    public int StartDelay = 0;

    public void Awake()
    {
        if (controller)
        {
            controller.CompleteAction += this.OnComplete;
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }

    public abstract System.Threading.Tasks.Task OnComplete();
}
