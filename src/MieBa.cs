/*
 * Moves a token across a grid of trigger tiles by setting its Rigidbody2D velocity every physics
 * step. Tile "2" stops it, and tiles "3" to "7" turn it and snap it to their centre. They stop it
 * instead when it arrives heading a way they don't handle. The goals "11", "22" and "33" stop any
 * token, but light up only for "man1", "man2" and "man3" respectively. OnEnable and Init both set
 * it heading right.
 */
using UnityEngine;

public class MieBa : MonoBehaviour
{
    public float sl=1;
    public Vector2 speed;
    bool isLQ;
    float time;
    void Start()
    {
        
    }
    private void OnEnable()
    {
        speed = Vector2.right;
    }

    private void FixedUpdate()
    {
        // Velocity is speed times sl, so sl 2 heading right gives (2, 0); a changed speed takes
        // effect on the next physics step.
        GetComponent<Rigidbody2D>().velocity = speed*sl;

        // While isLQ is set, time counts down, clears it at zero, then goes back to 0.1.
        if (isLQ)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                isLQ = false;
                time = 0.1f;
            }
        }
    }
    public void Init()
    {
        speed = Vector2.right;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "2")
        {
            speed = Vector2.zero;
            print(2);
        }
        else if (col.gameObject.name == "3")
        {

            // Tile "3" handles all four directions: right turns down, up turns left, down turns
            // right and left turns up.
            if (speed == Vector2.right)
            {
                speed = Vector2.down;
                // Snapping to the tile centre lines the token up with its new row or column,
                // because the trigger fires on first overlap, before the centre.
                transform.position = col.gameObject.transform.position;
            }
            else if (speed == Vector2.up)
            {
                speed = Vector2.left;
                transform.position = col.gameObject.transform.position;
            }
            else if (speed == Vector2.down)
            {
                speed = Vector2.right;
                transform.position = col.gameObject.transform.position;
            }
            else if (speed == Vector2.left)
            {
                speed = Vector2.up;
                transform.position = col.gameObject.transform.position;
            }
            else
            {
                speed = Vector2.zero;
            }
        }
        else if (col.gameObject.name == "4")
        {

            // Tile "4" only handles a token moving right, which turns down, or moving up, which
            // turns left.
            if (speed == Vector2.right)
            {
                speed = Vector2.down;
                transform.position = col.gameObject.transform.position;
            }
            else if (speed == Vector2.up)
            {
                speed = Vector2.left;
                transform.position = col.gameObject.transform.position;
            }
            else
            {
                speed = Vector2.zero;
            }
        }
        else if (col.gameObject.name == "5")
        {

            // Tile "5": left becomes down and up becomes right.
            if (speed == Vector2.left)
            {
                speed = Vector2.down;
                transform.position = col.gameObject.transform.position;
            }
            else if (speed == Vector2.up)
            {
                speed = Vector2.right;
                transform.position = col.gameObject.transform.position;
            }
            else
            {
                speed = Vector2.zero;
            }
        }
        else if (col.gameObject.name == "6")
        {

            // Tile "6": down becomes right and left becomes up.
            if (speed == Vector2.down)
            {
                speed = Vector2.right;
                transform.position = col.gameObject.transform.position;
            }
            else if (speed == Vector2.left)
            {
                speed = Vector2.up;
                transform.position = col.gameObject.transform.position;
            }
            else
            {
                speed = Vector2.zero;
            }
        }
        else if (col.gameObject.name == "7")
        {
           
            // Tile "7": down becomes left and right becomes up.
            if (speed == Vector2.down)
            {
                speed = Vector2.left;
                transform.position = col.gameObject.transform.position;
            }
            else if (speed == Vector2.right)
            {
                speed = Vector2.up;
                transform.position = col.gameObject.transform.position;
            }
            else
            {
                speed = Vector2.zero;
            }
        }
        else if (col.gameObject.name == "11" && transform.name == "man1")
        {
            col.transform.GetChild(0).gameObject.SetActive(true);
            transform.parent.parent.GetComponent<MieBaJiGuan>().Check();
            speed = Vector2.zero;
        }
        else if (col.gameObject.name == "22" && transform.name == "man2")
        {
            col.transform.GetChild(0).gameObject.SetActive(true);
            transform.parent.parent.GetComponent<MieBaJiGuan>().Check();
            speed = Vector2.zero;
        }
        else if (col.gameObject.name == "33" && transform.name == "man3")
        {
            col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            transform.parent.parent.GetComponent<MieBaJiGuan>().Check();
            speed = Vector2.zero;
        }
        else if (col.gameObject.name == "11")
        { speed = Vector2.zero; }
        else if (col.gameObject.name == "22")
        { speed = Vector2.zero; }
        else if (col.gameObject.name == "33")
        { speed = Vector2.zero; }
        
    }
    void LQ()
    {
        isLQ = false;
    }
}
