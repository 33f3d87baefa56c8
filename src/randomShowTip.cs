/*
 * Shows exactly one of the assigned items at random: Start hides all of them and then activates a
 * single one.
 */
using UnityEngine;

public class randomShowTip : MonoBehaviour {
    public Transform[] items;
	// Use this for initialization
	void Start () {
        int i=0;
        for (i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        // The int overload excludes the maximum, giving 0 to Length-1. With an empty array it
        // returns 0, and the bounds check then skips activation.
        int index = Random.Range(0, items.Length);
        if(index>=0&& index < items.Length)
        {
            items[index].gameObject.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
