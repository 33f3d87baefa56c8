/*
 * Shows a one-time banner for achievement chengjiuId, tracked in PlayerPrefs under "cj" plus the
 * id. On the first enable it sets the key to 1, slides the panels in, and hides them after time
 * seconds or on a click. Every path ends in onOpen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChengjiuGet : baseGuizi
{
    public Transform click;
    public Transform top;
    public Transform down;
    public Text info;
    [Header("------------------------成就ID,ID列表在ChengjiuPanel脚本里--------------------------")]
    public int chengjiuId;
    float time = 5;
    void Start()
    {
        EventInterface.AddOnEvent(click.gameObject, gameObject, "Click", "onClick");
    }
    private void OnEnable()
    {
        // For chengjiuId 3 the key is "cj3" and the text uses entries 599 and 603; an unset key
        // reads 0, so the banner shows.
        int iscanGet = PlayerPrefs.GetInt("cj" + chengjiuId);
        if (iscanGet == 1 || iscanGet == 2)
        {
            onOpen();
        }
        else
        {
            PlayerPrefs.SetInt("cj" + chengjiuId, 1);
            info.text = otherInfo.getInfo(599) + "  " + otherInfo.getInfo(600 + chengjiuId);
            top.DOLocalMoveY(275, 0.5f);
            down.DOLocalMoveY(-260, 0.5f);
            info.transform.parent.DOScale(1.2f, 0.5f);
            Invoke("HidePanel", time);
        }

    }
    public void Click(GameObject go)
    {
        Transform tr = go.transform;
        HidePanel();
    }
    public void HidePanel()
    {

        top.DOLocalMoveY(400, 0.5f);
        down.DOLocalMoveY(-400, 0.5f);
        info.transform.parent.DOScale(0, 0.5f).OnKill(onOpen);
    }
}
