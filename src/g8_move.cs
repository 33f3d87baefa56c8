/*
 * Lets the player drag cubes across the canvas. The first drag event stores the offset between the
 * cube and the pointer, and later events keep that offset. Ending a drag resets the shared isStart
 * flag and freezes the cube's body.
 */
using UnityEngine;

public class g8_move : baseGuizi
{
    public Transform[] cubes;
    
    private Vector3 startPos;
    private Vector3 nowPos;

    private Canvas canvas;
    private RectTransform rectTransform;

    private bool isStart = true;
    private bool control = true;
    // Start is called before the first frame update
    void Start()
    {
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        rectTransform = canvas.transform as RectTransform;
        for (int i = 0; i < cubes.Length; i++)
        {
            NewEventInterface.AddOnEvent(cubes[i],drag, "onDrag");
            NewEventInterface.AddOnEvent(cubes[i],endDrag, "onEndDrag");
        }
        
    }
    
    private void drag(Transform go){
        if (isStart)
        {
            // For example, a cube at (100, 50) with the pointer at (90, 40) gives an offset of
            // (10, 10); moving the pointer to (200, 40) then puts the cube at (210, 50).
            startPos = go.localPosition-mouseToCanvas();;
            isStart = false;
        }
        nowPos = mouseToCanvas();
        // Only rotation is frozen during the drag; endDrag freezes position too.
        go.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        go.localPosition = nowPos + startPos;
    }

    private void endDrag(Transform go)
    {
        isStart = true;
        go.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
    }

    public void onTrigger(GameObject go)
    {
        control = false;
    }

    public void offTrigger(GameObject go)
    {
        control = true;
    }

    private Vector3 mouseToCanvas()
    {
        Vector2 localPoistion;
        // Converts the screen pointer into the canvas rectangle's local space, using the canvas
        // camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            rectTransform,
            Input.mousePosition,
            canvas.worldCamera, out localPoistion);
        return localPoistion;
    }
}
