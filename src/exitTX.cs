using UnityEngine;

public class exitTX : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Returns to the previous panel on Start.
        gameSceneManager.instance.lastPanel(false, false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
