using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level analytics (begun, completed, failed) for a service outside the game. Here each event is
/// only kept in Events, e.g. "begin:第1关游戏", and logged.
/// </summary>
public class TDGManager
{
	public static List<string> Events = new List<string>();
	private static TDGManager instance;

	public static TDGManager GetInstance()
	{
		if (instance == null)
			instance = new TDGManager();
		return instance;
	}

	public void OnBegin(string missionId)
	{
		record("begin:" + missionId);
	}

	public void OnCompleted(string missionId)
	{
		record("completed:" + missionId);
	}

	public void OnFailed(string missionId, string cause)
	{
		record("failed:" + missionId + ":" + cause);
	}

	private void record(string e)
	{
		Events.Add(e);
		Debug.Log("TDGManager " + e);
	}
}
