/*
 * Adds no behaviour: Start and Update are both empty.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class avatarTalk : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
