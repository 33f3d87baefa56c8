using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mini-game whose child objects are its nodes. A click on a node that passes every click check
/// runs the click actions one after another; then, if every completion check passes, the
/// completion actions run one after another.
/// </summary>
public class NodeController : MonoBehaviour
{
	public event Func<GameObject, System.Threading.Tasks.Task> ClickAction;
	public event Func<System.Threading.Tasks.Task> CompleteAction;
	public List<Func<GameObject, bool>> NodeClickChecks { get; } = new List<Func<GameObject, bool>>();
	public List<Func<NodeController, bool>> NodeCompletionChecks { get; } = new List<Func<NodeController, bool>>();

	void Start()
	{
		for (int i = 0; i < transform.childCount; i++)
			NewEventInterface.AddOnEvent(transform.GetChild(i), tr => OnNodeClick(tr.gameObject));
	}

	public async void OnNodeClick(GameObject node)
	{
		if (!NodeClickChecks.TrueForAll(check => check(node)))
			return;
		if (ClickAction != null)
			foreach (Func<GameObject, System.Threading.Tasks.Task> action in ClickAction.GetInvocationList())
				await action(node);
		if (CompleteAction != null && NodeCompletionChecks.TrueForAll(check => check(this)))
			foreach (Func<System.Threading.Tasks.Task> action in CompleteAction.GetInvocationList())
				await action();
	}
}
