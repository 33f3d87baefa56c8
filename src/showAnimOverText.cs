/*
 * When enabled, loads a fixed prefab under showUIPath, passes infoID to its showOverText1 and
 * starts a timer of showTime seconds (4 when 0). Any earlier timer is deleted first, and onOpen
 * runs when the new timer fires.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class showAnimOverText : baseGuizi
{
	public int infoID;
	public int timerID;
	public string showUIPath;
	public float showTime;
	// Use this for initialization
	void OnEnable () {
		base.OnEnable ();
		if (showUIPath == "") {
			showUIPath = "Canvas_ui/Root";
		}
		var go = PanelManager.GetInstance ().LoadOther("Prefabs/Anim/结局调文字",GameObject.Find(showUIPath).transform);
		if (go.GetComponent<showOverText1>() != null) {
			go.GetComponent<showOverText1>().showOverText(infoID);
		}
		if (showTime == 0) {
			showTime = 4;
		}
		if (timerID != 0) {
			delTimer (timerID);
		}
		timerID = addTimer (showTime, 0, 0);
	}

	public override void onTimer (int timerHandle, int userData)
	{
		if (timerHandle == timerID) {
			onOpen ();
			timerID = 0;
		}
	}
}
