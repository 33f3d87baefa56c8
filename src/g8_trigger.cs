using UnityEngine;

public class g8_trigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Reports contacts to the direct parent, where g8_move toggles its flag.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        transform.parent.SendMessage("onTrigger", gameObject);
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        transform.parent.SendMessage("offTrigger", gameObject);
    }
}
