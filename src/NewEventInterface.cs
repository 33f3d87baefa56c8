using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Pointer handlers of one object, added with AddOnEvent. Each event type keeps one handler, so
/// one object can have several types (onDown and onUp, onDrag and onEndDrag); adding the same type
/// again replaces its handler. Types: "onClick" (the default, a pointer click), "ButtononClick"
/// (the object's Button.onClick), "onDown", "onUp", "onPress" (every frame while held down),
/// "onDrag" and "onEndDrag". Destroying this component removes all of them.
/// </summary>
public class NewEventInterface : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler
{
	public delegate void callBC(Transform tr);
	public delegate void callBC1(Transform tr, params object[] args);

	private static readonly string[] eventTypes = { "onClick", "ButtononClick", "onDown", "onUp", "onPress", "onDrag", "onEndDrag" };
	private Dictionary<string, callBC> events = new Dictionary<string, callBC>();
	private bool isPress;

	public static void AddOnEvent(Transform tr, callBC cb, string eventType = "onClick")
	{
		NewEventInterface ei = tr.GetComponent<NewEventInterface>();
		if (ei == null)
			ei = tr.gameObject.AddComponent<NewEventInterface>();
		if (eventType == "ButtononClick")
		{
			Button btn = tr.GetComponent<Button>();
			if (btn == null)
				btn = tr.gameObject.AddComponent<Button>();
			btn.onClick.RemoveListener(ei.onButton);
			btn.onClick.AddListener(ei.onButton);
		}
		ei.events[eventType] = cb;
	}

	/// <summary>
	/// The handler gets args back on each event, e.g. the index of the button.
	/// </summary>
	public static void AddOnEvent(Transform tr, callBC1 cb, params object[] args)
	{
		AddOnEvent(tr, cb, "onClick", args);
	}

	/// <summary>
	/// A string that names no event type is the first argument of a click handler:
	/// scenePanel_common passes the panel to open, AddOnEvent(btn, showTXPanel, "s3_guizi2").
	/// </summary>
	public static void AddOnEvent(Transform tr, callBC1 cb, string eventType, params object[] args)
	{
		if (System.Array.IndexOf(eventTypes, eventType) < 0)
		{
			List<object> all = new List<object>(args);
			all.Insert(0, eventType);
			args = all.ToArray();
			eventType = "onClick";
		}
		AddOnEvent(tr, t => cb(t, args), eventType);
	}

	private void call(string eventType)
	{
		callBC cb;
		if (events.TryGetValue(eventType, out cb))
			cb(transform);
	}

	private void onButton()
	{
		if (this != null)
			call("ButtononClick");
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		call("onClick");
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		isPress = true;
		call("onDown");
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		isPress = false;
		call("onUp");
	}

	public void OnDrag(PointerEventData eventData)
	{
		call("onDrag");
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		call("onEndDrag");
	}

	void Update()
	{
		if (isPress)
			call("onPress");
	}

	void OnDisable()
	{
		isPress = false;
	}
}
