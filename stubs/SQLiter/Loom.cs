// Stand-in for the SQLiter asset's LoomManager.Loom (a main-thread dispatcher): QueueOnMainThread runs
// the action on the engine's main thread. Here: on the next frame (UnityEngine.UnityHost.Later), in the
// order queued (from any thread).
using System;
using UnityEngine;

namespace SQLiter.LoomManager
{
	public static class Loom
	{
		public static void QueueOnMainThread(Action action)
		{
			if (action == null) return;
			UnityHost.Later(action);
		}
	}
}
