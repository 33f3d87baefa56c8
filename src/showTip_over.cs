/*
 * When enabled, shows 1000 plus the saved deadTimer value and reveals the gotohome button after 4
 * seconds. Clicking that button sets cur_level to 122 and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class showTip_over : MonoBehaviour
{
	Transform gotohome;
	// Use this for initialization
	void OnEnable () {
		gotohome = transform.Find ("gotohome");
		NewEventInterface.AddOnEvent (gotohome, click);
		int timer = PlayerPrefs.GetInt ("deadTimer", 0);
		transform.Find ("Text").GetComponent<Text> ().text = (1000 + timer) + "";
		timerManager.GetInstance ().addTimer (4.0f, (int id, object obj) => {
			gotohome.gameObject.SetActive(true);
		});
	}

	void click(Transform tr){
		GameManager.cur_level = 122;
		Application.LoadLevelAsync ("loading");

	}
}
