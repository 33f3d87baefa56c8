/*
 * Shows one entry per child of root, with each entry's state read from the integer PlayerPrefs key
 * "cj" plus its index. Every time the panel is enabled, Init re-reads all keys and shows or hides
 * each entry's first two children. A stored 1 is rewritten to 2, so that entry's fade-in plays
 * only once. Start registers this object for click events on itself and on every entry. HidePanel
 * fades the panel out and then destroys it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ChengjiuPanel : MonoBehaviour
{
    /// <summary>
    /// Each child is one entry, in key order. Init uses its children 0 and 1, and child 1 needs a
    /// CanvasGroup. Click also uses child 2.
    /// </summary>
    public Transform root;
    void Start()
    {
        EventInterface.AddOnEvent(transform.gameObject, this.gameObject, "Click", "onClick");
        for(int i=0;i<root.childCount;i++)
        {
            EventInterface.AddOnEvent(root.GetChild(i).gameObject, this.gameObject, "Click", "onClick");
        }
    }
    private void OnEnable()
    {
        Init();
    }
    public void Click(GameObject go)
    {
        Transform tr = go.transform;
        // Child 0 is active only when Init found the value 1 or 2, so such entries ignore clicks.
        if (tr.GetChild(0).gameObject.activeSelf)
        {
            return;
        }
        tr.GetChild(2).gameObject.SetActive(true);
        // OnKill runs when the one-second scale tween ends or is killed, so child 2 is hidden
        // again afterwards.
        tr.GetChild(2).DOScale(1, 1f).OnKill(() =>
        {
            tr.GetChild(2).gameObject.SetActive(false);
        });
    }
    public void HidePanel()
    {
        // The background Image goes off at once, while the CanvasGroup fades everything else over
        // 0.4 s.
        transform.GetComponent<Image>().enabled = false;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        transform.GetComponent<CanvasGroup>().DOFade(0, 0.4f).OnKill(() =>
        {
            // The panel is destroyed only once the fade has ended.
            Destroy(gameObject);
        });
    }
	public void Init()
	{
		for(int i=0;i< root.childCount;i++)
		{
            if(PlayerPrefs.GetInt("cj" + i,0) == 1)
			{
                // Example: cj3 is 1, so it becomes 2 and entry 3 fades in now. On the next Init it
                // takes the static branch below.
                PlayerPrefs.SetInt("cj" + i, 2);
                print(i + "|" + PlayerPrefs.GetInt("cj" + i));
                print(root.GetChild(i).name);
                root.GetChild(i).GetChild(0).gameObject.SetActive(true);
                root.GetChild(i).GetChild(1).GetComponent<CanvasGroup>().alpha = 0;
                root.GetChild(i).GetChild(1).gameObject.SetActive(true);
                root.GetChild(i).GetChild(1).GetComponent<CanvasGroup>().DOFade(1,0.5f);
            }
            else if (PlayerPrefs.GetInt("cj" + i) == 2)
            {
                print(i + "|" + PlayerPrefs.GetInt("cj" + i));
                root.GetChild(i).GetChild(0).gameObject.SetActive(true);
                root.GetChild(i).GetChild(1).GetComponent<CanvasGroup>().alpha = 1;
                root.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
            else
			{
                // This branch covers a missing key (read as 0) and any value other than 1 or 2.
                print(i + "|" + PlayerPrefs.GetInt("cj" + i));
                root.GetChild(i).GetChild(0).gameObject.SetActive(false);
                root.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
		}
	}
}
