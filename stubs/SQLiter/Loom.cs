// Stand-in for the SQLiter asset's LoomManager.Loom (a main-thread dispatcher): QueueOnMainThread runs
// the action on the engine's main thread. Here: on the next frame, through UnityEngine.UnityHost.FrameHooks,
// in the order queued (from any thread).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SQLiter.LoomManager
{
	public static class Loom
	{
		static readonly List<(int frame, Action action)> queue = new List<(int, Action)>();

		static Loom()
		{
			UnityHost.FrameHooks.Add(Run);
			UnityHost.ResetHooks.Add(() => { lock (queue) queue.Clear(); });
		}

		public static void QueueOnMainThread(Action action)
		{
			if (action == null) return;
			lock (queue) queue.Add((Time.frameCount, action));
		}

		// Runs what was queued before this frame; what these actions queue runs on a later frame.
		static void Run()
		{
			List<Action> due = new List<Action>();
			lock (queue)
			{
				int i = 0;
				while (i < queue.Count && queue[i].frame < Time.frameCount) { due.Add(queue[i].action); i++; }
				queue.RemoveRange(0, i);
			}
			foreach (var a in due)
			{
				try { a(); }
				catch (Exception e) { UnityHost.Errors.Add(e); Debug.LogException(e); }
			}
		}
	}
}
