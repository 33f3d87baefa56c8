using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick at "Canvas_ui/Root/joy", working only while showOP is set. While held off centre it
/// reports every frame the pointer's offset from where it went down, as (x, 0, y) divided by radius and
/// at most 1 long, through OnTouchMove; releasing calls OnTouchUp; a click on the child "jump" calls
/// OnJump. The knob (child 0) shows on press and AllHeid hides it.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public event Action<Vector3> OnTouchMove;
	public event Action OnTouchUp;
	public event Action OnJump;
	public bool showOP;
	public float radius = 100;

	private Vector3 touchOrigin;
	private bool touching;

	void Start()
	{
		Transform jump = transform.Find("jump");
		if (jump != null)
			NewEventInterface.AddOnEvent(jump, tr => { if (showOP && OnJump != null) OnJump(); });
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!showOP || transform.childCount == 0)
			return;
		touchOrigin = Input.mousePosition;
		touching = true;
		transform.GetChild(0).gameObject.SetActive(true);
	}

	void Update()
	{
		Vector3 offset = (Input.mousePosition - touchOrigin) / radius;
		if (offset.magnitude > 1)
			offset = offset.normalized;
		if (touching && showOP && offset != Vector3.zero && OnTouchMove != null)
			OnTouchMove(new Vector3(offset.x, 0, offset.y));
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		touching = false;
		if (showOP && OnTouchUp != null)
			OnTouchUp();
	}

	public void AllHeid()
	{
		if (transform.childCount > 0)
			transform.GetChild(0).gameObject.SetActive(false);
	}
}
