/*
 * Tweens text to local Y posy over time seconds and calls onOpen once the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class showOverText2 : baseGuizi
{
	public Transform text;
	public float posy;
	public float time;
	// Use this for initialization
	void Start () {


		text.DOLocalMoveY (posy, time).OnKill(() => {
			onOpen();
		});
	}

}
