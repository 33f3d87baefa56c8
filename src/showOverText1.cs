/*
 * Scrolls text from otherInfo the same way showCLPText does, but also marks the game passed
 * through GameManager.SetIsPassOver. Instead of a close button, it places a button below the text
 * that sends the player home to office.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class showOverText1 : MonoBehaviour {
	//显示的文字
	public Transform passBtn;
	public Transform  content;
	
	float height = 435;

	public float speed = 20;
	public Text text;
	Tweener tweener;
	bool isStart;
	float targetPos;
	void Start () {


	}
	

	
	public void showOverText(int id){
		string str = otherInfo.getInfo(id);
		GameManager.GetInstance().SetIsPassOver();

			NewEventInterface.AddOnEvent (passBtn, Click);
		text.text = str.Replace("\\n","\n");
		// Adds 300 extra units on top of the text height. With the 435 base and 200 units of text,
		// content is 935 tall and is scrolled in 935/20 = 46.75 seconds.
		height += text.preferredHeight + 100  + 200;
		print (text.preferredHeight);
		content.GetComponent<RectTransform> ().sizeDelta = new Vector2 (content.GetComponent<RectTransform> ().sizeDelta.x, height);
		tweener = content.DOLocalMoveY (height,height/speed).SetEase(Ease.Linear);
		// y is set to minus the text height minus 500, for example -700 for 200 units of text.
		passBtn.localPosition = new Vector2 (passBtn.localPosition.x,-text.preferredHeight - 500);
		passBtn.gameObject.SetActive (true);
		isStart = true;

	}

	void Click(Transform tr){
		if (tr == passBtn) {
			GameManager.GetInstance ().goHome ("office");

		}
	}
	
	//更新每帧调用方法
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			if(tweener != null && isStart){
				tweener.Kill();
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			if(!isStart)
				return;
			if(tweener != null){
				tweener.Kill();
			}
			float distance = content.localPosition.y - height;
			distance = Mathf.Abs(distance);
			tweener = content.DOLocalMoveY (height,distance/speed).SetEase(Ease.Linear);

		}
	}

	
}
