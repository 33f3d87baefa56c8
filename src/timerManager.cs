using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the game's Timer tasks every frame. It lives on its own object, made on first use and kept
/// across scene loads. Ids start at 1, so 0 can mean "no timer".
/// </summary>
public class timerManager : MonoBehaviour
{
	private static timerManager instance;
	private List<Task> tasks = new List<Task>();
	private int lastId;

	public static timerManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("timerManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<timerManager>();
		}
		return instance;
	}

	/// <summary>
	/// Calls cb once, delay seconds from now.
	/// </summary>
	public int addTimer(float delay, Timer.TimerCallback cb, object userData = null)
	{
		return addTimer(delay, 0, cb, userData);
	}

	/// <summary>
	/// Calls cb start seconds from now, then every interval seconds until cancelled.
	/// </summary>
	public int addTimer(float start, float interval, Timer.TimerCallback cb, object userData = null)
	{
		Timer timer = new Timer(start, interval, cb, userData);
		timer.id = ++lastId;
		tasks.Add(timer);
		return timer.id;
	}

	public void cancelTimer(int id)
	{
		foreach (Task task in tasks)
		{
			if (task.id == id)
				task.stop();
		}
	}

	/// <summary>
	/// Timers added by a callback start on the next frame; stopped ones are dropped after the pass.
	/// </summary>
	void Update()
	{
		int count = tasks.Count;
		for (int i = 0; i < count; i++)
			tasks[i].update();
		tasks.RemoveAll(t => t.stopped);
	}
}
