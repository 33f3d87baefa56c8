/*
 * Builds the home-screen promotion strip from the home/ sprites and links, with one cloned item
 * per loaded sprite, sorted by id. Tapping an item opens its link, looked up in urlList_icon by
 * the Image's renamed id; closing scales the root to zero and then destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class homeMoreGame : MonoBehaviour {
    Transform close_btn1;
    Transform root;
    Transform itemClone;
    Transform Content;
    Text TitleText;
    string appl;

    // Use this for initialization
    void Awake () {
        itemClone = transform.Find("root/item");
        root = transform.Find("root");
        Content = root.Find("Scroll View/Viewport/Content");
        close_btn1 = transform.Find("root/close");
        NewEventInterface.AddOnEvent(close_btn1, onClick);
        initGameList();
    }

    private void initGameList()
    {
        // Indexed by id for ascending order; ids must be below Count+2, and id 0 is treated as
        // empty and skipped.
        int[] slots = new int[MoreGameManager.GetInstance().iconInfo_icon.Count + 2];
        foreach (int key in MoreGameManager.GetInstance().iconInfo_icon.Keys)
        {
            slots[key] = key;
        }
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i] != 0)
            {
                Transform item = Instantiate(itemClone);
                item.Find("Image").GetComponent<Image>().sprite = MoreGameManager.GetInstance().iconInfo_icon[i];
                NewEventInterface.AddOnEvent(item.Find("Image"), Click, "ButtononClick");
                // The id becomes the Image's name so Click can find the link from the tapped
                // transform alone.
                item.Find("Image").name = i + "";
                item.gameObject.SetActive(true);
                item.SetParent(Content, false);
            }
        }
        // Width is 138 per listed home/ id, counted from urlList_icon rather than the loaded
        // sprites.
        Content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(138 * MoreGameManager.GetInstance().urlList_icon.Count, Content.gameObject.GetComponent<RectTransform>().sizeDelta.y);
    }
    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == close_btn1)
        {
            // The InBack ease shrinks the panel to zero scale, and destruction waits for the
            // tween's kill on completion.
            root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
            {
                Destroy(gameObject);
            }) ;
        }
    }

    void Click(Transform tr)
    {
        // The looked-up value is the first column of the home/ config line for this id, trimmed
        // before opening.
        Application.OpenURL(MoreGameManager.GetInstance().urlList_icon[tr.name].Trim());
    }

    void Click1(Transform tr)
    {
        Application.OpenURL(MoreGameManager.GetInstance().urlList_icon[tr.parent.name].Trim());
    }
    // Update is called once per frame
    void Update () {

    }
   
}
