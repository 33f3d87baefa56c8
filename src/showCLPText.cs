/*
 * Shows a scrolling text panel. showOverText fills the text from otherInfo, grows content by the
 * text's height and scrolls it up at speed units per second. Pressing the mouse stops the scroll,
 * and releasing it resumes toward the same end position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class showCLPText : MonoBehaviour {
	//显示的文字
	public Transform  content;
	
	float height = 415;

	public float speed = 25;
	public Transform close;
	public Text text;
	Tweener tweener;
	bool isStart;
	float targetPos;
	void Start () {
	}
	

	
	public void showOverText(int id){
		string str = otherInfo.getInfo(id);
		

		NewEventInterface.AddOnEvent (close, Click);
		text.text = str.Replace("\\n","\n");
		// height starts at 415, so 300 units of text make it 815, scrolled in 815/25 = 32.6
		// seconds.
		height += text.preferredHeight + 100 ;
		print (text.preferredHeight);
		content.GetComponent<RectTransform> ().sizeDelta = new Vector2 (content.GetComponent<RectTransform> ().sizeDelta.x, height);
		tweener = content.DOLocalMoveY (height,height/speed).SetEase(Ease.Linear);
		isStart = true;

	}

	void Click(Transform tr){
		audioManager.GetInstance ().PlaySoundEffect ("music/btnCommon");
		DestroyObject (gameObject);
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
