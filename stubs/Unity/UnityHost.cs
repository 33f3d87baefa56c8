// Stand-in for the Unity engine's player loop. Not part of Unity's API: this is the host's handle on the
// stand-in. The host (a test or the example) steps the frame loop with simulated time, loads scenes through
// SceneLoader, and delivers input (Click/Press/Release/Drag) to the objects it names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class UnityHost
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<BoxCollider2D> colliders = new List<BoxCollider2D>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly List<(Object obj, float time)> timedDestroys = new List<(Object, float)>();
		static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
		internal static bool buildingAsset;
		static int suppressLifecycle;
		static AsyncOperation pendingLoad;
		static FrameContext context = new FrameContext();

		/// <summary>Called after each Update/LateUpdate of a frame (DOTween and the SDK stand-ins hook in here).</summary>
		public static readonly List<Action> FrameHooks = new List<Action>();
		/// <summary>Called by Reset, so that each stand-in clears its state.</summary>
		public static readonly List<Action> ResetHooks = new List<Action>();
		/// <summary>Builds the root objects of a scene once Unity would have loaded it.</summary>
		public static Action<string> SceneLoader;
		public static readonly List<string> LoadedScenes = new List<string>();
		public static string ActiveScene = "";
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitCalled;
		public static string ResourcesRoot = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool EchoLog = true;

		internal class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }

		/// <summary>Destroys every object and clears all engine state; PlayerPrefs are re-read from the data folder.</summary>
		public static void Reset()
		{
			// Objects that the game makes while being torn down (an OnDestroy asking a singleton for its instance)
			// are torn down too, so no live object outlives the reset.
			for (int n = 0; n < 5 && roots.Count > 0; n++)
				foreach (var r in roots.ToList()) { try { DestroyNow(r); } catch (Exception e) { Errors.Add(e); } }
			roots.Clear(); behaviours.Clear(); colliders.Clear(); contacts.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); timedDestroys.Clear();
			lock (later) later.Clear();
			pendingLoad = null; LoadedScenes.Clear(); ActiveScene = ""; Log.Clear(); Errors.Clear(); OpenedUrls.Clear(); QuitCalled = false;
			Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
			Input.Clear();
			// A new context: continuations of the previous run's async work (a request still failing) never run in this one.
			context = new FrameContext();
			EventSystem.current = null;
			PlayerPrefs.Reload();
			foreach (var h in ResetHooks.ToList()) h();
			SynchronizationContext.SetSynchronizationContext(context);
		}

		public static void Step(float dt = 1f / 30f)
		{
			SynchronizationContext.SetSynchronizationContext(context);
			if (pendingLoad != null)
			{
				pendingLoad.progress = 0.9f;
				if (pendingLoad.allowSceneActivation) { var op = pendingLoad; pendingLoad = null; DoLoad(op.sceneName); op.progress = 1f; op.isDone = true; }
			}
			Time.deltaTime = dt; Time.time += dt; Time.frameCount++;
			RunStarts();
			// FixedUpdate runs exactly once per frame with the frame's dt, whereas Unity calls it
			// zero or more times per frame at a fixed time step.
			foreach (var b in Live()) if (b.started) Call(b, "FixedUpdate");
			// Rigidbodies only move by their velocity: there is no gravity, force or collision
			// response as in Unity's 2D physics.
			Physics2DStep(dt);
			foreach (var b in Live()) if (b.started) Call(b, "Update");
			Input.Hold();
			RunCoroutines(false);
			foreach (var inv in invokes.Where(i => i.time <= Time.time).ToList())
			{
				if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
				if (inv.owner == null) { invokes.Remove(inv); continue; }
				var m = FindMethod(inv.owner.GetType(), inv.method, 0);
				if (m != null) Guard(() => m.Invoke(inv.owner, null));
			}
			foreach (var b in Live()) if (b.started) Call(b, "LateUpdate");
			RunLater();
			foreach (var h in FrameHooks.ToList()) Guard(h);
			context.Run();
			RunCoroutines(true);
			foreach (var d in timedDestroys.Where(d => d.time <= Time.time).ToList()) { timedDestroys.Remove(d); Object.Destroy(d.obj); }
			FlushDestroys();
			Contacts2D();
			Input.EndFrame();
		}

		/// <summary>Runs the action on a later frame than this one, in order, from any thread: the stand-ins answer
		/// through it as a device or service would.</summary>
		public static void Later(Action action) { lock (later) later.Add((Time.frameCount, action)); }

		static void RunLater()
		{
			List<Action> due;
			lock (later)
			{
				due = later.Where(p => p.frame < Time.frameCount).Select(p => p.action).ToList();
				later.RemoveAll(p => p.frame < Time.frameCount);
			}
			foreach (var a in due) Guard(a);
		}

		/// <summary>Steps frames of dt until the given simulated seconds have passed.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4));
			for (int i = 0; i < frames; i++) Step(dt);
		}

		/// <summary>Steps until the condition holds (or the simulated time runs out); returns whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f, float dt = 1f / 30f)
		{
			for (float t = 0; t < maxSeconds; t += dt) { if (condition()) return true; Step(dt); }
			return condition();
		}

		static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(b => !b.destroyed && b.isActiveAndEnabled);

		static void RunStarts()
		{
			for (int guard = 0; guard < 10; guard++)
			{
				var todo = behaviours.ToArray().Where(b => !b.destroyed && !b.started && b.awoken && b.isActiveAndEnabled).ToList();
				if (todo.Count == 0) return;
				foreach (var b in todo)
				{
					if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
					b.started = true;
					var m = FindMethod(b.GetType(), "Start", 0);
					if (m == null) continue;
					Guard(() => { var r = m.Invoke(b, null); if (r is IEnumerator e) StartCoroutine(b, e); });
				}
			}
		}

		// ---------------------------------------------------------------- messages
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, int argCount, Type argType = null)
		{
			var key = (t, name + "|" + argType, argCount);
			if (methodCache.TryGetValue(key, out var m)) return m;
			for (var tt = t; tt != null && m == null; tt = tt.BaseType)
				foreach (var mi in tt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					var ps = mi.GetParameters();
					if (ps.Length != argCount) continue;
					if (argCount == 1 && argType != null && !ps[0].ParameterType.IsAssignableFrom(argType)) continue;
					m = mi; break;
				}
			return methodCache[key] = m;
		}

		internal static void Call(MonoBehaviour b, string message)
		{
			var m = FindMethod(b.GetType(), message, 0);
			if (m != null) Guard(() => m.Invoke(b, null));
		}

		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e);
				Debug.LogException(e);
			}
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasArg, bool quiet = false)
		{
			if (go == null) return;
			bool received = false;
			foreach (var c in go.components.ToList().OfType<MonoBehaviour>())
			{
				if (c.destroyed) continue;
				MethodInfo m = hasArg && value != null ? FindMethod(c.GetType(), name, 1, value.GetType()) : null;
				if (m == null && hasArg && value == null) m = FindMethod(c.GetType(), name, 1);
				if (m != null) { received = true; Guard(() => m.Invoke(c, new[] { value })); continue; }
				m = FindMethod(c.GetType(), name, 0);
				if (m != null) { received = true; Guard(() => m.Invoke(c, null)); continue; }
				if (!hasArg && (m = FindMethod(c.GetType(), name, 1)) != null)
				{
					received = true; var p = m.GetParameters()[0].ParameterType;
					Guard(() => m.Invoke(c, new[] { p.IsValueType ? Activator.CreateInstance(p) : null }));
				}
			}
			if (!received && !quiet) Debug.Log("SendMessage " + name + " has no receiver on " + go.name);
		}

		// ---------------------------------------------------------------- lifecycle
		internal static void ComponentAdded(Component c)
		{
			if (c is BoxCollider2D box && !c.gameObject.isAsset) colliders.Add(box);
			if (!(c is MonoBehaviour mb) || c.gameObject.isAsset) return;
			behaviours.Add(mb);
			if (suppressLifecycle > 0 || !c.gameObject.activeInHierarchy) return;
			Awake(mb);
			if (mb.enabled && !mb.destroyed) Enable(mb);
		}

		static void Awake(MonoBehaviour mb) { if (mb.awoken) return; mb.awoken = true; Call(mb, "Awake"); }
		static void Enable(MonoBehaviour mb) { if (mb.enabledCalled) return; mb.enabledCalled = true; Call(mb, "OnEnable"); }
		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enabledCalled) return;
			mb.enabledCalled = false;
			Call(mb, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (var g in go.SelfAndDescendants().ToList())
			{
				if (!g.activeInHierarchy) continue;
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed || !g.activeInHierarchy) continue;
					Awake(mb);
					if (mb.enabled && g.activeInHierarchy && !mb.destroyed) Enable(mb);
				}
			}
		}

		internal static void HierarchyActiveChanged(GameObject go, bool wasActive)
		{
			if (go.isAsset || suppressLifecycle > 0) return;
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			if (now) { Activate(go); return; }
			foreach (var g in go.SelfAndDescendants().ToList())
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					foreach (var co in coroutines) if (co.owner == mb) co.done = true;
					Disable(mb);
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || b.gameObject == null || !b.gameObject.activeInHierarchy || suppressLifecycle > 0) return;
			if (b.enabled) { Awake(mb); Enable(mb); } else Disable(mb);
		}

		internal static void SetAsset(GameObject go, bool asset)
		{
			foreach (var g in go.SelfAndDescendants()) g.isAsset = asset;
		}

		internal static void Suppress(int delta) => suppressLifecycle += delta;

		internal static void DestroyLater(Object obj, float t) => timedDestroys.Add((obj, Time.time + t));

		static void FlushDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				var list = pendingDestroys.ToList(); pendingDestroys.Clear();
				foreach (var o in list) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				var all = go.SelfAndDescendants().ToList();
				var mbs = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
				foreach (var mb in mbs) Disable(mb);
				foreach (var mb in mbs) if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				roots.Remove(go);
				foreach (var g in all) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
				foreach (var mb in mbs) Forget(mb);
			}
			else if (obj is Transform) DestroyNow(((Transform)obj).gameObject);
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) { Disable(mb); if (mb.awoken) Call(mb, "OnDestroy"); Forget(mb); }
				c.gameObject?.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void Forget(MonoBehaviour mb)
		{
			mb.destroyed = true;
			behaviours.Remove(mb);
			invokes.RemoveAll(i => i.owner == mb);
			foreach (var co in coroutines) if (co.owner == mb) co.done = true;
		}

		// ---------------------------------------------------------------- coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine c)
		{
			c.waitingOn = null;
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool moved = false;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Errors.Add(e); Debug.LogException(e); c.done = true; return; }
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
				c.waitingOn = y ?? c;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				object w = c.waitingOn;
				bool ready = endOfFrame ? w is WaitForEndOfFrame
					: w is WaitForEndOfFrame ? false
					: w is WaitForSeconds ? Time.time >= c.waitUntil - 1e-5f
					: w is Coroutine other && other != c ? other.done
					: w is AsyncOperation op ? op.isDone
					: true;
				if (ready) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });

		// ---------------------------------------------------------------- scenes
		internal static AsyncOperation RequestLoad(string name)
		{
			var op = new AsyncOperation { sceneName = name };
			pendingLoad = op;
			return op;
		}

		static void DoLoad(string name)
		{
			foreach (var r in roots.ToList()) if (!r.dontDestroyOnLoad) DestroyNow(r);
			ActiveScene = name;
			LoadedScenes.Add(name);
			Debug.Log("[scene] " + name);
			SceneLoader?.Invoke(name);
		}

		/// <summary>Builds a scene's root objects from a file in the prefab form (several roots allowed); in a scene
		/// file an object field's "@path" starts at the scene's roots. Returns the roots, awake and enabled.</summary>
		public static List<GameObject> BuildScene(string file)
		{
			var asset = PrefabReader.ReadScene(file);
			asset._activeSelf = false;
			var holder = (GameObject)Object.Instantiate(asset);
			var built = holder.transform.children.Select(t => t.gameObject).ToList();
			suppressLifecycle++;
			foreach (var go in built) go.transform.SetParent(null, false);
			suppressLifecycle--;
			DestroyNow(holder);
			foreach (var go in built) if (go.activeInHierarchy) Activate(go);
			return built;
		}

		// ---------------------------------------------------------------- physics
		static void Physics2DStep(float dt)
		{
			foreach (var rb in behaviours.ToArray().SelectMany(b => b.gameObject.GetComponents<Rigidbody2D>()).Distinct().ToList())
				if (rb.simulated && rb.gameObject.activeInHierarchy && rb.velocity != Vector2.zero)
					rb.transform.position += (Vector3)(rb.velocity * dt);
		}

		/// <summary>After each frame: the enter message once when two active 2D boxes begin to overlap, the exit
		/// message when they stop; the trigger messages where either is a trigger, the collision messages otherwise.</summary>
		static void Contacts2D()
		{
			// Only BoxCollider2D takes part; unlike Unity, two boxes need no Rigidbody2D to
			// exchange contact messages, and no Stay messages are ever sent.
			colliders.RemoveAll(c => c.destroyed);
			var live = colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if (live[i].gameObject != live[j].gameObject && Overlap(live[i], live[j])) now.Add((live[i], live[j]));
			foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList()) Contact(a, b, "Enter");
			foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList()) Contact(a, b, "Exit");
			contacts = now;
		}

		static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			// Box extents follow position, offset and scale but ignore the transform's rotation,
			// which Unity's colliders follow.
			Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
			Vector2 ca = a.transform.position + new Vector3(a.offset.x * sa.x, a.offset.y * sa.y), cb = b.transform.position + new Vector3(b.offset.x * sb.x, b.offset.y * sb.y);
			return Math.Abs(ca.x - cb.x) * 2 < Math.Abs(a.size.x * sa.x) + Math.Abs(b.size.x * sb.x)
				&& Math.Abs(ca.y - cb.y) * 2 < Math.Abs(a.size.y * sa.y) + Math.Abs(b.size.y * sb.y);
		}

		static void Contact(BoxCollider2D a, BoxCollider2D b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (var (self, other) in new[] { (a, b), (b, a) })
				if (!self.destroyed && self.gameObject.activeInHierarchy && !other.destroyed)
					SendMessage(self.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other : (object)new Collision2D(other.gameObject), true, true);
		}

		// ---------------------------------------------------------------- input
		static GameObject pressed;

		public static GameObject Find(string path) => GameObject.Find(path) ?? throw new InvalidOperationException("no active object at " + path);
		public static void Click(string path) => Click(Find(path));
		public static void Click(GameObject go) { Press(go); Release(go); }

		public static void Press(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) throw new InvalidOperationException("cannot press an inactive or missing object");
			Input.Press(go.transform.position);
			// Input goes straight to the named object with no raycast, so an object covered by
			// another still receives it, unlike Unity, which picks the hit under the pointer.
			if (!TakesPointer(go)) return;
			pressed = go;
			var data = Pointer(go);
			ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
			// The OnMouse messages are sent whether or not the object has a Collider, which Unity
			// needs before it delivers them.
			SendMessage(go, "OnMouseDown", null, false, true);
		}

		public static void Release(GameObject go = null)
		{
			go = go ?? pressed;
			pressed = null;
			Input.Release();
			if (go == null || !go.activeInHierarchy || !TakesPointer(go)) return;
			var data = Pointer(go);
			ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
			SendMessage(go, "OnMouseUp", null, false, true);
			if (!go.activeInHierarchy) return;
			ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
			if (go.activeInHierarchy) SendMessage(go, "OnMouseUpAsButton", null, false, true);
		}

		/// <summary>Drags go by delta (world units) in the given number of frames, stepping one frame each.</summary>
		public static void Drag(GameObject go, Vector2 delta, int frames = 5)
		{
			Press(go);
			var data = Pointer(go);
			Vector2 start = go.transform.position;
			ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.beginDragHandler);
			for (int i = 1; i <= frames; i++)
			{
				Vector2 p = start + delta * ((float)i / frames);
				data.delta = p - data.position; data.position = p;
				Input.mousePosition = p;
				ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.dragHandler);
				Step();
			}
			ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.endDragHandler);
			pressed = null; Input.Release();
			ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
		}

		/// <summary>As in Unity, an object whose Graphics all have raycastTarget off takes no pointer input.</summary>
		static bool TakesPointer(GameObject go)
		{
			var graphics = go.GetComponents<UI.Graphic>();
			return graphics.Length == 0 || graphics.Any(g => g.raycastTarget);
		}

		public static void Enter(GameObject go)
		{
			if (!TakesPointer(go)) return;
			ExecuteEvents.ExecuteHierarchy(go, Pointer(go), ExecuteEvents.pointerEnterHandler);
			SendMessage(go, "OnMouseEnter", null, false, true);
		}

		public static void Exit(GameObject go)
		{
			ExecuteEvents.ExecuteHierarchy(go, Pointer(go), ExecuteEvents.pointerExitHandler);
			SendMessage(go, "OnMouseExit", null, false, true);
		}

		static PointerEventData Pointer(GameObject go) => new PointerEventData(EventSystem.current)
		{ position = go.transform.position, pressPosition = go.transform.position, pointerPress = go, pointerEnter = go, pointerDrag = go };

		// ---------------------------------------------------------------- looking at the scene
		public static IEnumerable<GameObject> ActiveObjects() =>
			roots.ToList().SelectMany(r => r.SelfAndDescendants()).Where(g => g.activeInHierarchy);

		public static string PathOf(GameObject go)
		{
			string p = go.name;
			for (var t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}

		// Runs continuations of async methods on the frame loop, as Unity's context does; an exception
		// thrown by an async void method is logged, not fatal.
		sealed class FrameContext : SynchronizationContext
		{
			readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
			public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
			public override void Send(SendOrPostCallback d, object state) => d(state);
			public void Run()
			{
				while (true)
				{
					(SendOrPostCallback d, object s) item;
					lock (queue) { if (queue.Count == 0) return; item = queue.Dequeue(); }
					Guard(() => item.d(item.s));
				}
			}
		}
	}
}
