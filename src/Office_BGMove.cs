using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Lets the player drag a UI image sideways: each drag step converts the pointer into the parent's
/// local space and sets the image's anchored position to that x, with y fixed at 0.
/// </summary>
public class Office_BGMove : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{

    public GameObject draging_image;
    private Vector2 imagePos;


    void Start ()
    {
    }

    public void OnBeginDrag (PointerEventData eventData)
    {
		imagePos=draging_image.GetComponent<Image>().rectTransform.anchoredPosition;
		
    }

    public void OnDrag (PointerEventData eventData)
    {
        if (draging_image!=null)
        {
            Vector2 pos;//记录鼠标位置
            //转换坐标（屏幕坐标转化为本地坐标）
            RectTransformUtility.ScreenPointToLocalPointInRectangle(draging_image.transform.parent as RectTransform, eventData.position, eventData.pressEventCamera, out pos);
            // Only the right side is capped: a pointer at local x 900 puts the image at 700, while
            // any x below 700, negative ones included, is used unchanged.
            if (pos.x<700)
            {
                draging_image.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(pos.x, 0);
            }
            else
            {
                draging_image.GetComponent<Image>().rectTransform.anchoredPosition = new Vector2(700, 0);

            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    private void ObjFollowMouse(PointerEventData eventData)
    {
    }
}
