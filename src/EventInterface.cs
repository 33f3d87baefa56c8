using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Older binding: an event on target calls receiver's method methodName(GameObject target) by
/// name, as SendMessage would. eventType "onClick" is a pointer click on target (this component,
/// added to target, holds it; registering again replaces it), "ButtononClick" is target's
/// Button.onClick and "onSliderChang" is target's Slider.onValueChanged.
/// </summary>
public class EventInterface : MonoBehaviour, IPointerClickHandler
{
	private UnityAction clicks;

	public static void AddOnEvent(GameObject target, GameObject receiver, string methodName, string eventType)
	{
		UnityAction call = () => Call(receiver, methodName, target);
		if (eventType == "ButtononClick")
		{
			target.GetComponent<Button>().onClick.AddListener(call);
		}
		else if (eventType == "onSliderChang")
		{
			target.GetComponent<Slider>().onValueChanged.AddListener(v => call());
		}
		else
		{
			EventInterface ei = target.GetComponent<EventInterface>();
			if (ei == null)
				ei = target.AddComponent<EventInterface>();
			ei.clicks = call;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (clicks != null)
			clicks();
	}

	/// <summary>
	/// Only a method with one GameObject parameter is called, so pic_R_L_move gets its
	/// Click1(GameObject), not its Click1(Transform).
	/// </summary>
	private static void Call(GameObject receiver, string methodName, GameObject target)
	{
		if (receiver == null)
			return;
		foreach (MonoBehaviour mb in receiver.GetComponents<MonoBehaviour>())
		{
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new Type[] { typeof(GameObject) }, null);
				if (m != null)
				{
					m.Invoke(mb, new object[] { target });
					return;
				}
			}
		}
	}
}
