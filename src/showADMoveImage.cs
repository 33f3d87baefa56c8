/*
 * Once a second, activates the child "Button" whenever GameManager.cur_level is non-zero. Nothing
 * here hides it again.
 */
using UnityEngine;

public class showADMoveImage : MonoBehaviour {
    float tick;
    void Start () {
        tick = 0;
    }
	
	// Update is called once per frame
	void Update () {
        tick += Time.deltaTime;
        if(tick>=1)
        {
            check();
            // Resetting to 0 rather than subtracting 1 drops any time left over.
            tick = 0;
        }
	}
    void check()
    {
        if(GameManager.cur_level==0)
        {
            return;
        }
        transform.Find("Button").gameObject.SetActive(true);

    }

    
}
