/*
 * Builds the in-game promotion panel: it animates the root in, fills a scroll list with one cloned
 * item per loaded game/ sprite and opens the matching link when an item is tapped. Each item's
 * Image is renamed to its id so the click handlers can look up urlList by name. Closing slides the
 * root down and destroys the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class gameMoreGame : MonoBehaviour {
    Transform close_btn1;
    Transform root;
    Transform itemClone;
    Transform Content;
    Text TitleText;
    string appl;

    // Use this for initialization
    void Awake () {
        // The item under root is a template; copies are activated and moved into Content while the
        // template itself is left as is.
        itemClone = transform.Find("root/item");
        root = transform.Find("root");
        root.DOLocalMoveY(0, 0.2f);
        Content = root.Find("Scroll View/Viewport/Content");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        TitleText = transform.Find("root/biaoti").GetComponent<Text>();
        NewEventInterface.AddOnEvent(close_btn1, onClick);

        TitleText.text = otherInfo.getInfo(12);
        initGameList();
    }

    private void initGameList()
    {
        // Slots are indexed by id so items appear in ascending id order; every id must be below
        // Count+2, e.g. three sprites allow ids 0 to 4, and id 0 reads as empty and is never
        // shown.
        int[] slots = new int[MoreGameManager.GetInstance().iconInfo.Count + 2];
        foreach (int key in MoreGameManager.GetInstance().iconInfo.Keys)
        {
            slots[key] = key;
        }
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i] != 0)
            {
                Transform item = Instantiate(itemClone);
                item.Find("Image/goto/Text").GetComponent<Text>().text = otherInfo.getInfo(13);
                item.Find("Image").GetComponent<Image>().sprite = MoreGameManager.GetInstance().iconInfo[i];
                NewEventInterface.AddOnEvent(item.Find("Image"), Click, "ButtononClick");
                NewEventInterface.AddOnEvent(item.Find("Image/goto"), Click1, "ButtononClick");
                // The rename lets Click read the id from tr.name; Click1 uses the parent's name
                // because goto is a child of Image.
                item.Find("Image").name = i + "";
                item.gameObject.SetActive(true);
                item.SetParent(Content, false);
            }
        }
        // Width is 620 per listed id, counted from urlList, so an id whose image failed still
        // takes up space.
        Content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2( 620 * MoreGameManager.GetInstance().urlList.Count, Content.gameObject.GetComponent<RectTransform>().sizeDelta.y);
    }
    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == close_btn1)
        {
            // The panel is destroyed only when the slide tween is killed, which happens when it
            // completes.
            root.DOLocalMoveY(-640, 0.2f).OnKill(() =>
            {
                Destroy(gameObject);
            });
        }
    }

    void Click(Transform tr)
    {
        // The object name is the id set in initGameList; Trim drops stray whitespace, such as a
        // space left at the end of the config line.
        Application.OpenURL(MoreGameManager.GetInstance().urlList[tr.name].Trim());
    }

    void Click1(Transform tr)
    {
        Application.OpenURL(MoreGameManager.GetInstance().urlList[tr.parent.name].Trim());
    }
    // Update is called once per frame
    void Update () {

    }
   
}
