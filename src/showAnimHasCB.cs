/*
 * When enabled, loads the prefab at path under the object at showUIPath (default
 * Canvas_anim/Root). If that prefab has animCB, its callback is set to call onOpen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class showAnimHasCB : baseGuizi
{
	public string path;

	public string showUIPath;
	// Use this for initialization
	void OnEnable () {
		base.OnEnable ();
		if (showUIPath == "") {
			showUIPath = "Canvas_anim/Root";

		}
		var go = PanelManager.GetInstance ().LoadOther(path,GameObject.Find(showUIPath).transform);
		if (go.GetComponent<animCB>() != null) {
			go.GetComponent<animCB> ().cb = () => {
				onOpen();
			};
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
