// Stand-in for the Unity engine (UnityEngine.Events and UnityEngine.EventSystems): UnityEvent listeners, the
// pointer and drag handler interfaces, PointerEventData, EventSystem, ExecuteEvents and EventTrigger.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		/// <summary>A call stored in a view, as the inspector stores it: a target component, its public method and
		/// at most one argument.</summary>
		internal class PersistentCall { public Object target; public System.Reflection.MethodInfo method; public object argument; }
		internal readonly List<PersistentCall> persistentCalls = new List<PersistentCall>();

		/// <summary>Instantiate gives a copy no runtime listeners; its stored calls target the copies.</summary>
		internal UnityEventBase CloneEmpty(Func<Object, Object> map)
		{
			var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (var p in persistentCalls) copy.persistentCalls.Add(new PersistentCall { target = map(p.target), method = p.method, argument = p.argument });
			return copy;
		}

		/// <summary>Runs the stored calls, after the runtime listeners; a destroyed target is skipped.</summary>
		protected void InvokePersistent()
		{
			foreach (var p in persistentCalls.ToList())
				if (p.target != null) p.method.Invoke(p.target, p.method.GetParameters().Length == 0 ? null : new[] { p.argument });
		}
		public abstract int GetListenerCount();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void RemoveAllListeners() => calls.Clear();
		public override int GetListenerCount() => calls.Count;
		public void Invoke() { foreach (var c in calls.ToList()) c(); InvokePersistent(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
		public void RemoveAllListeners() => calls.Clear();
		public override int GetListenerCount() => calls.Count;
		/// <summary>
		/// Only runtime listeners run here: the stored calls are never invoked, unlike Unity and
		/// unlike the non-generic Invoke above, so a UnityEvent&lt;T0&gt; wired only through stored
		/// calls does nothing in this stub.
		/// </summary>
		public void Invoke(T0 arg) { foreach (var c in calls.ToList()) c(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
		public bool used;
		public void Use() => used = true;
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position, delta, pressPosition;
		public GameObject pointerPress, pointerEnter, pointerDrag, rawPointerPress;
		public Camera pressEventCamera, enterEventCamera;
		public InputButton button;
		public int clickCount = 1, pointerId;
		public bool dragging;
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem _current;
		/// <summary>The stand-in makes one when none is set, so pointer data can always be built.</summary>
		public static EventSystem current { get => _current ??= new EventSystem(); set => _current = value; }
		public GameObject currentSelectedGameObject;
		/// <summary>
		/// Always false in this stub, whereas Unity raycasts against the UI under the pointer.
		/// </summary>
		public bool IsPointerOverGameObject() => false;
		public bool IsPointerOverGameObject(int pointerId) => false;
		public void SetSelectedGameObject(GameObject go) => currentSelectedGameObject = go;
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
		public static EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
		public static EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
		public static EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
		public static EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
		public static EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
		public static EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag((PointerEventData)d);
		public static EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag((PointerEventData)d);
		public static EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag((PointerEventData)d);
		public static EventFunction<IDropHandler> dropHandler = (h, d) => h.OnDrop((PointerEventData)d);

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) return false;
			var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
			foreach (var h in handlers) UnityHost.Guard(() => functor(h, eventData));
			return handlers.Count > 0;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			for (var t = root != null ? root.transform : null; t != null; t = t.parent)
				if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
			return null;
		}

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			for (var t = root != null ? root.transform : null; t != null; t = t.parent)
				if (t.gameObject.GetComponents<T>().Length > 0) return t.gameObject;
			return null;
		}
	}

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

	/// <summary>
	/// Drop, Scroll, Select and the other entry types never fire in this stub, which lacks their
	/// handler interfaces; Unity's EventTrigger implements them.
	/// </summary>
	public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable] public class Entry { public EventTriggerType eventID = EventTriggerType.PointerClick; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();
		void Fire(EventTriggerType id, BaseEventData d) { foreach (var e in triggers.ToList()) if (e.eventID == id) e.callback.Invoke(d); }
		public void OnPointerClick(PointerEventData d) => Fire(EventTriggerType.PointerClick, d);
		public void OnPointerDown(PointerEventData d) => Fire(EventTriggerType.PointerDown, d);
		public void OnPointerUp(PointerEventData d) => Fire(EventTriggerType.PointerUp, d);
		public void OnPointerEnter(PointerEventData d) => Fire(EventTriggerType.PointerEnter, d);
		public void OnPointerExit(PointerEventData d) => Fire(EventTriggerType.PointerExit, d);
		public void OnBeginDrag(PointerEventData d) => Fire(EventTriggerType.BeginDrag, d);
		public void OnDrag(PointerEventData d) => Fire(EventTriggerType.Drag, d);
		public void OnEndDrag(PointerEventData d) => Fire(EventTriggerType.EndDrag, d);
	}
}
