/*
 * Base for async click reactions: Awake subscribes NodeClick to the ClickAction of the
 * NodeController on the same object and throws when that controller is missing.
 */
using System.Threading.Tasks;
using UnityEngine;

[RequireComponent(typeof(NodeController))]
public abstract class NodeClickAction : MonoBehaviour
{
    /// <summary>
    /// Fetched with GetComponent on every access and not cached.
    /// </summary>
    public NodeController controller
    {
        get { return transform.GetComponent<NodeController>(); }
    }

    public void Awake()
    {
        if (controller)
        {
            controller.ClickAction += this.NodeClick;
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }

    public abstract System.Threading.Tasks.Task NodeClick(GameObject clickedGO);

}
