/*
 * Restores Content's saved x offset on start and writes it back on destroy, in PlayerPrefs keyed
 * by this object's name and GameManager.cur_level, so each object and level keeps its own
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoveMap : MonoBehaviour
{
    
    public RectTransform Content;//移动效果

    public float layer1_width;

    float NowPos;
    public float startPosX=0;
    // Use this for initialization
    void Start()
    {
       float posX= PlayerPrefs.GetFloat("pos_" + transform.name + "_"+GameManager.cur_level, 0);
        print(posX);
        // A stored 0 reads the same as no saved value, so the inspector's startPosX is kept; if
        // that is 0 too, Content is not moved.
        if (posX != 0)
        {
            startPosX = posX;
        }
        if (startPosX != 0)
        {        
         setPos(startPosX);
        }
    }
    public void setPos(float targetPos)
    {
        Content.localPosition = new Vector3(targetPos, Content.localPosition.y, Content.localPosition.z);   
    }
    public void OnValueChange()
    {
            
    }
        void OnDestroy()
    {
        PlayerPrefs.SetFloat("pos_" + transform.name + "_" + GameManager.cur_level, Content.localPosition.x);
    }
    
    void Update()
    {

    }
}
