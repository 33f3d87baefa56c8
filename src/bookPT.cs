/*
 * Runs a drag-and-drop puzzle: while dragged, each item follows the mouse in canvas space. When
 * the drag ends, isIn decides the result: if set, the item and its collider are hidden and the
 * matching ans object is shown; otherwise the item snaps back to its start position. collider_book
 * sets isIn while the mouse is over its collider. Once every ans object is active, onOpen is
 * called.
 */
using UnityEngine;

public class bookPT : baseGuizi
{
    public Transform[] items;
    public Transform[] colliders;
    public Transform[] ans;
    Vector2[] oldPos;
    Canvas canvas;
    Transform root;
    Transform colider;
    Camera mainCrma;
    RaycastHit objhit;
    Ray _ray;
    /// <summary>
    /// Public so that collider_book can write it; items, colliders, ans, oldPos and isIn are
    /// parallel arrays that share one index.
    /// </summary>
    public bool[] isIn;
    // Start is called before the first frame update
    void Start()
    {
        root = GameObject.Find("Canvas_ui").transform;
        canvas = root.GetComponent<Canvas>();
        oldPos = new Vector2[items.Length];
        isIn = new bool[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            oldPos[i] = items[i].localPosition;
            NewEventInterface.AddOnEvent(items[i], onDrag, "onDrag");
            // The item's index travels as user data, so onEndDrag knows which slot it is handling.
            NewEventInterface.AddOnEvent(items[i], onEndDrag, "onEndDrag", new object[] { i });
        }
        mainCrma = Camera.main;
        colider = transform.Find("colider");
        // colider is only switched on when the timer fires, not at once in Start.
        timerManager.GetInstance().addTimer(1, delegate (int timerID, object userData)
        {
            colider.gameObject.SetActive(true);
        });
    }

    void onDrag(Transform tr)
    {
        //mousePosition就是当前鼠标的屏幕坐标
        Vector2 movePos = Vector2.one;
        // Converts the mouse's screen position into a point local to the canvas rect, using the
        // canvas camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
                canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out movePos); 
        var realPos = new Vector3(movePos.x, movePos.y, 0);  
         tr.localPosition = realPos;     
        
    }


    void onEndDrag(Transform tr,object[] obj)
    {
        int i = (int)obj[0];
        // isIn[i] reflects where the mouse is when the drag ends, because collider_book uses mouse
        // enter and exit events.
        if (isIn[i])
        {
            tr.gameObject.SetActive(false);
            colliders[i].gameObject.SetActive(false);
            ans[i].gameObject.SetActive(true);
            check();
        }
        else
            tr.localPosition = oldPos[i];
    }

    void OnEnable()
    {
        base.OnEnable();
    }

    private void Awake()
    {
        base.Awake();
    }

    void check()
    {
        // Returns as soon as any ans object is still inactive, so onOpen needs all of them shown.
        for (int i = 0; i < ans.Length; i++)
        {
            if (!ans[i].gameObject.activeSelf)
                return;
        }
        onOpen();
    }
}
