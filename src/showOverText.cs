/*
 * On start, moves text to local Y 5774 over 160 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class showOverText : MonoBehaviour {
	//显示的文字
	public Transform text;
	

	
	void Start () {


		text.DOLocalMoveY (5774, 160);
	}
	

	
	//更新每帧调用方法
	void Update () {

	}

	
}
