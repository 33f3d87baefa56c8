/*
 * At Start, calls onOpen only when the stored end-event keys differ from the copy that endPanel
 * saves as Look_EndEventKey when it opens.
 */
using UnityEngine;

public class checkHasNewInfo : baseGuizi
{
    // Start is called before the first frame update
    void Start()
    {
        string str1 = PlayerPrefs.GetString("EndEventKey", "");
        string str2 = PlayerPrefs.GetString("Look_EndEventKey", "");
        if (str1 != str2)
        {
            onOpen();
        }
    }

    void OnEnable()
    {
        base.OnEnable();
    }

    private void Awake()
    {
        base.Awake();
    }
}
