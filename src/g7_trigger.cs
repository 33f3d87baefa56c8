using UnityEngine;

public class g7_trigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Reports contacts to the grandparent, where g7_huakuai counts them.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        transform.parent.parent.SendMessage("onTrigger", gameObject);
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        transform.parent.parent.SendMessage("offTrigger", gameObject);
    }
}
