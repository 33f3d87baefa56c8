/*
 * Shows one line of item text in a UI panel. Start caches the singleton along with the "item"
 * template and "root" container children. showText clears root, clones the template under it, and
 * fills its Text from readItemData.getInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowText : MonoBehaviour
{
    private void Start()
    {
        instance = this;
        itemNameShow = transform.Find("item");
        root = transform.Find("root");
    }

    public void showText(string itemName)
    {
        heidText();
        Transform tr = Instantiate(itemNameShow);
        tr.SetParent(root, false);
        tr.gameObject.SetActive(true);
        tr.GetComponent<Text>().text = readItemData.getInfo(itemName);
    }

    private void heidText()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            DestroyImmediate(root.GetChild(i).gameObject);
        }
    }
    public static ShowText instance;
    private Transform itemNameShow;
    private Transform root;
    private float showTime;
}
