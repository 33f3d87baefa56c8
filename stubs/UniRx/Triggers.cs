// Stand-in for UniRx.Triggers (UniRx's observable MonoBehaviour triggers): OnPointerClickAsObservable on a
// UI component (a small IPointerClickHandler component added to its GameObject delivers the clicks) and
// the destroy trigger behind TakeUntilDestroy.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UniRx.Triggers
{
	public static class ObservableTriggerExtensions
	{
		/// <summary>Pointer clicks on the component's GameObject; completes when that object is destroyed.</summary>
		public static IObservable<PointerEventData> OnPointerClickAsObservable(this Component component)
		{
			if (component == null) return new AnonymousObservable<PointerEventData>(o => { o.OnCompleted(); return Disposable.Empty; });
			var trigger = component.gameObject.GetComponent<ObservablePointerClickTrigger>()
				?? component.gameObject.AddComponent<ObservablePointerClickTrigger>();
			return trigger.OnPointerClickAsObservable();
		}
	}

	/// <summary>Base of the triggers: keeps observers and completes them when the GameObject is destroyed.</summary>
	public abstract class ObservableTriggerBase : MonoBehaviour
	{
		readonly List<Action> onDestroy = new List<Action>();
		bool destroyedCalled;

		internal IDisposable Register(Action onDestroyed)
		{
			if (destroyedCalled) { onDestroyed(); return Disposable.Empty; }
			onDestroy.Add(onDestroyed);
			return new AnonymousDisposable(() => onDestroy.Remove(onDestroyed));
		}

		void OnDestroy()
		{
			if (destroyedCalled) return;
			destroyedCalled = true;
			var list = onDestroy.ToArray();
			onDestroy.Clear();
			foreach (var a in list) a();
		}
	}

	public class ObservableDestroyTrigger : ObservableTriggerBase { }

	public class ObservablePointerClickTrigger : ObservableTriggerBase, IPointerClickHandler
	{
		readonly List<IObserver<PointerEventData>> observers = new List<IObserver<PointerEventData>>();

		public void OnPointerClick(PointerEventData eventData)
		{
			foreach (var o in observers.ToArray()) o.OnNext(eventData);
		}

		public IObservable<PointerEventData> OnPointerClickAsObservable()
		{
			return new AnonymousObservable<PointerEventData>(o =>
			{
				observers.Add(o);
				var onDestroyed = Register(() => { observers.Remove(o); o.OnCompleted(); });
				return new AnonymousDisposable(() => { observers.Remove(o); onDestroyed.Dispose(); });
			});
		}
	}
}
