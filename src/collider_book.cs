using UnityEngine;

public class collider_book : MonoBehaviour
{
    bookPT bt;
    int index;
    // Start is called before the first frame update
    void Start()
    {
        bt = transform.parent.parent.GetComponent<bookPT>();
        // The collider's name must be its 1-based slot number. For example, "2" maps to isIn[1].
        index =int.Parse(transform.name)-1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseEnter()
    {
        print(transform.name+" OnMouseEnter");
        bt.isIn[index] = true;
    }
    private void OnMouseExit()
    {
        print(transform.name + " OnMouseExit");
        bt.isIn[index] = false;
    }

}
