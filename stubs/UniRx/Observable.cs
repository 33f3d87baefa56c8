// Stand-in for UniRx (Reactive Extensions for Unity), namespace UniRx: the operators that the game's
// vivo handlers use: Observable.Start(Action), Delay(TimeSpan) and ThrottleFirst(TimeSpan) on the engine's
// simulated time (Time.time, frame loop), TakeUntilDestroy(Component), Subscribe(Action<T>), Unit,
// CompositeDisposable. IObservable<T>/IObserver<T> are System's.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UniRx
{
	public struct Unit : IEquatable<Unit>
	{
		public static Unit Default => default(Unit);
		public bool Equals(Unit other) => true;
		public override bool Equals(object obj) => obj is Unit;
		public override int GetHashCode() => 0;
		public override string ToString() => "()";
	}

	public sealed class CompositeDisposable : IDisposable
	{
		readonly List<IDisposable> items = new List<IDisposable>();
		bool disposed;

		public void Add(IDisposable item)
		{
			if (item == null) return;
			if (disposed) { item.Dispose(); return; }
			items.Add(item);
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			var list = items.ToArray();
			items.Clear();
			foreach (var d in list) d.Dispose();
		}
	}

	public static class Observable
	{
		/// <summary>Runs the action at once (on the calling thread) and gives one Unit, then completes.</summary>
		public static IObservable<Unit> Start(Action action)
		{
			Exception error = null;
			try { action(); } catch (Exception e) { error = e; }
			return new AnonymousObservable<Unit>(o =>
			{
				if (error != null) o.OnError(error);
				else { o.OnNext(Unit.Default); o.OnCompleted(); }
				return Disposable.Empty;
			});
		}

		/// <summary>Each value (and the completion) arrives dueTime later in simulated time, on the frame loop.</summary>
		public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
		{
			return new AnonymousObservable<T>(o =>
			{
				var pending = new CompositeDisposable();
				float delay = (float)dueTime.TotalSeconds;
				var upstream = source.Subscribe(new AnonymousObserver<T>(
					x => pending.Add(FrameScheduler.Schedule(delay, () => o.OnNext(x))),
					e => { pending.Dispose(); o.OnError(e); },
					() => pending.Add(FrameScheduler.Schedule(delay, o.OnCompleted))));
				return new AnonymousDisposable(() => { upstream.Dispose(); pending.Dispose(); });
			});
		}

		/// <summary>Passes a value, then drops values until dueTime of simulated time (Time.time) has passed.</summary>
		public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime)
		{
			return new AnonymousObservable<T>(o =>
			{
				bool open = true;
				float openAt = 0;
				float span = (float)dueTime.TotalSeconds;
				return source.Subscribe(new AnonymousObserver<T>(x =>
				{
					if (!open && Time.time < openAt) return;
					open = false;
					openAt = Time.time + span;
					o.OnNext(x);
				}, o.OnError, o.OnCompleted));
			});
		}

		/// <summary>Completes (and unsubscribes from the source) when target's GameObject is destroyed.</summary>
		public static IObservable<T> TakeUntilDestroy<T>(this IObservable<T> source, Component target)
		{
			return new AnonymousObservable<T>(o =>
			{
				if (target == null) { o.OnCompleted(); return Disposable.Empty; }
				var trigger = target.gameObject.GetComponent<UniRx.Triggers.ObservableDestroyTrigger>()
					?? target.gameObject.AddComponent<UniRx.Triggers.ObservableDestroyTrigger>();
				IDisposable upstream = null;
				bool done = false;
				Action stop = () =>
				{
					if (done) return;
					done = true;
					upstream?.Dispose();
					o.OnCompleted();
				};
				var onDestroy = trigger.Register(stop);
				if (done) return onDestroy;
				upstream = source.Subscribe(new AnonymousObserver<T>(
					x => { if (!done) o.OnNext(x); },
					e => { if (!done) { done = true; onDestroy.Dispose(); o.OnError(e); } },
					() => { if (!done) { done = true; onDestroy.Dispose(); o.OnCompleted(); } }));
				if (done) upstream.Dispose();
				return new AnonymousDisposable(() => { done = true; onDestroy.Dispose(); upstream.Dispose(); });
			});
		}
	}

	public static class ObservableExtensions
	{
		/// <summary>Errors are rethrown, completion is ignored.</summary>
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext,
				e => System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw(), () => { }));
		}
	}

	sealed class AnonymousObservable<T> : IObservable<T>
	{
		readonly Func<IObserver<T>, IDisposable> subscribe;
		public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
		public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer) ?? Disposable.Empty;
	}

	sealed class AnonymousObserver<T> : IObserver<T>
	{
		readonly Action<T> onNext; readonly Action<Exception> onError; readonly Action onCompleted;
		bool stopped;
		public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{ this.onNext = onNext; this.onError = onError; this.onCompleted = onCompleted; }
		public void OnNext(T value) { if (!stopped) onNext(value); }
		public void OnError(Exception error) { if (stopped) return; stopped = true; onError(error); }
		public void OnCompleted() { if (stopped) return; stopped = true; onCompleted(); }
	}

	sealed class AnonymousDisposable : IDisposable
	{
		Action dispose;
		public AnonymousDisposable(Action dispose) { this.dispose = dispose; }
		public void Dispose() { var d = dispose; dispose = null; d?.Invoke(); }
	}

	static class Disposable
	{
		public static readonly IDisposable Empty = new AnonymousDisposable(null);
	}

	/// <summary>Runs actions on the frame loop (UnityHost.FrameHooks) once simulated time reaches their due time.</summary>
	static class FrameScheduler
	{
		sealed class Item { public float due; public int frame; public Action action; public bool cancelled; }
		static readonly List<Item> items = new List<Item>();

		static FrameScheduler()
		{
			UnityHost.FrameHooks.Add(Run);
			UnityHost.ResetHooks.Add(items.Clear);
		}

		public static IDisposable Schedule(float delaySeconds, Action action)
		{
			var item = new Item { due = Time.time + Math.Max(0f, delaySeconds), frame = Time.frameCount, action = action };
			items.Add(item);
			return new AnonymousDisposable(() => { item.cancelled = true; items.Remove(item); });
		}

		// An item runs on a later frame than the one it was scheduled in, once Time.time has reached its due
		// time; items due together run in the order scheduled.
		static void Run()
		{
			var due = items.Where(it => it.frame < Time.frameCount && Time.time >= it.due - 1e-5f)
				.OrderBy(it => it.due).ToList();
			foreach (var it in due) items.Remove(it);
			foreach (var it in due)
			{
				if (it.cancelled) continue;
				try { it.action(); }
				catch (Exception e) { UnityHost.Errors.Add(e); Debug.LogException(e); }
			}
		}
	}
}
