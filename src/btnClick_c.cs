using UnityEngine;

/// <summary>
/// OnMouseUp needs a collider on this object. The click is forwarded to the grandparent.
/// </summary>
public class btnClick_c : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	private void OnMouseUp()
	{
		transform.parent.parent.SendMessage("Click1",gameObject);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
