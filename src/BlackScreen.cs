/*
 * Fades the child sprite "11" to opaque over one second. When that tween ends, it sets the target
 * scene if one was given, then loads the "loading" scene: after the dialogue for talkID closes, or
 * after three seconds when there is no dialogue.
 */
using UnityEngine;
using DG.Tweening;

public class BlackScreen : MonoBehaviour
{
    int toScene = 0;
    int talkID = 0;

    private Transform imageBG;
    public void show(int _toScene,int _talkID,string saveStr,float saveVlaue)
    {
        toScene = _toScene;
        talkID = _talkID;

        if (imageBG==null)
        {
            imageBG = transform.Find("11");
        }
        // An empty key skips saving the value.
        if (saveStr!="")
        {

            PlayerPrefs.SetFloat(saveStr, saveVlaue);
        }
        
       imageBG.GetComponent<SpriteRenderer>().DOFade(1, 1f).OnKill(()=> {

           // Zero means keep the current scene.
           if (toScene!=0)
           {
                GameManager.GetInstance().SetCurScene(toScene);
           } 
            if (talkID != 0)
            {
                GameManager.GetInstance().showTalk(talkID, over, "Canvas_talk/Root");
                return;
            }
            timerManager.GetInstance().addTimer(3, (int timerID, object userData) => { over(); });

       });
    }
    void over()
    {
        Application.LoadLevelAsync("loading");


    }

	// Update is called once per frame
	void Update () {
		
	}

    void gm()
    {
        Destroy(gameObject);
    } 
}
