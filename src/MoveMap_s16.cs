/*
 * Keeps a scrolled Content panel and up to two layer children in step. Start restores Content's x
 * offset from the PlayerPrefs key s16Position, then runs OnValueChange, which places store1 and
 * store2 from that offset. Only Start calls OnValueChange here, so the layers follow Content only
 * when it is invoked. OnDestroy saves the offset again.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoveMap_s16 : MonoBehaviour
{
    public RectTransform Content;//移动效果

    public float layer1_width;
    public float layer2_width;
    public float layer3_width;
    public float layer4_width;
    public float layer5_width;
    public float layer6_width;

    public Transform store1;
    public Transform store2;
    public Transform store3;
    public Transform store4;
    public Transform store5;
    public Transform store6;
    float NowPos;
    public float startPosX;
    // Use this for initialization
    void Start()
    {
      float posX=  PlayerPrefs.GetFloat("s16Position", 0);
        // A saved 0 cannot be told apart from no saved value, so startPosX stays; if it is also 0,
        // nothing moves.
        if (posX != 0)
        {
            startPosX = posX;
        }
        if (startPosX != 0)
        {
           
            Content.localPosition = new Vector3(startPosX, Content.localPosition.y, Content.localPosition.z);
            OnValueChange();
        }
    }
    public void OnValueChange()
    {

        NowPos = Content.localPosition.x;
        // store1 sits at Content's x plus layer1_width, so it moves one to one with Content.
        store1.localPosition = new Vector3(layer1_width + NowPos, store1.localPosition.y, store1.localPosition.z);

        // store2 is optional; its x is doubled, e.g. layer2_width 100 and Content x -40 give 120,
        // so it moves twice as far as store1.
        if (store2!=null)
        {
            store2.localPosition = new Vector3((layer2_width + NowPos)*2, store2.localPosition.y, store2.localPosition.z);
        }
    }
    private void OnDestroy()
    {
        PlayerPrefs.SetFloat("s16Position", Content.localPosition.x);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
