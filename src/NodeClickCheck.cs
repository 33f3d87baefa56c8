/*
 * Base for click filters: Awake adds Check to the NodeClickChecks list of the NodeController on
 * the same object, throwing if there is no controller, and subclasses decide for each clicked
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(NodeController))]
public abstract class NodeClickCheck : MonoBehaviour
{
	public NodeController controller{
		get  { return transform.GetComponent< NodeController>();}
	}

	public void Awake()
	{
		if (controller)
		{
			controller.NodeClickChecks.Add (Check);
		}
		else
		{
			throw new System.Exception ("找不到MiniGameController");

		}

	}
	public abstract bool Check(GameObject go);

}
