using UnityEngine;

/// <summary>
/// On Start this clicks go's "click" child once through open_guizi.
/// </summary>
public class callCliclOp : MonoBehaviour
{
    public GameObject go;
    // Start is called before the first frame update
    void Start()
    {
        go.GetComponent<open_guizi>().Click(go.transform.Find("click"));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
