/*
 * Guarantees an audioManager exists by adding one to this GameObject in Awake when GetInstance
 * returns null.
 */
using UnityEngine;

public class addMusicManager : MonoBehaviour {

	void Awake () {
        if (audioManager.GetInstance() == null)
        { 
         gameObject.AddComponent(typeof(audioManager));
        
        }
    }
    	
	void Update () {
		
	}
}
