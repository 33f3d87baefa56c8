// Stand-in for the Unity engine (UnityEngine): Object with Unity's null semantics, GameObject, Component,
// Behaviour and MonoBehaviour. Lifecycle messages are dispatched by UnityHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int nextId = 1;
		readonly int instanceId = nextId++;
		string _name = "";
		internal bool destroyed;
		internal bool destroyPending;
		public HideFlags hideFlags;

		public virtual string name { get => _name; set => _name = value ?? ""; }
		public int GetInstanceID() => instanceId;
		internal Object CloneShallow() => (Object)MemberwiseClone();
		public override string ToString() => name + " (" + GetType().Name + ")";
		public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && destroyed);
		public override int GetHashCode() => instanceId;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (IsNull(a) && IsNull(b)) return true;
			return false;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0) { UnityHost.DestroyLater(obj, t); return; }
			if (obj.destroyPending) return;
			obj.destroyPending = true;
			UnityHost.pendingDestroys.Add(obj);
		}
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => UnityHost.DestroyNow(obj);
		/// <summary>
		/// allowAssets is ignored: this stub destroys any object, while Unity refuses to destroy an
		/// asset unless allowAssets is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowAssets) => UnityHost.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Unity applies this only to root objects and warns for a child; this stub instead
			// flags the child's root, so the whole hierarchy survives a load.
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null);
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Cloner.Clone(original, parent, worldPositionStays, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, false, (position, rotation));
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, false, (position, rotation));

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var root in UnityHost.roots.ToList())
				foreach (var go in root.SelfAndDescendants())
				{
					if (!go.activeInHierarchy) continue;
					if (type.IsInstanceOfType(go)) list.Add(go);
					foreach (var c in go.components) if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) list.Add(c);
				}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool isAsset;
		internal bool dontDestroyOnLoad;
		/// <summary>
		/// Any string is accepted; Unity throws when a tag not defined in its tag list is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asAsset)
		{
			this.name = name;
			isAsset = asAsset || UnityHost.buildingAsset;
			// Every object gets a RectTransform here, where Unity creates a plain Transform;
			// AddComponent of either type below returns this one instead of adding or replacing.
			var tr = new RectTransform();
			tr.gameObject = this;
			components.Add(tr);
			if (!isAsset) UnityHost.roots.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => !isAsset && !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;
		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			UnityHost.HierarchyActiveChanged(this, was);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public Component GetComponent(string typeName) => components.FirstOrDefault(c => c.GetType().Name == typeName && !c.destroyed);
		public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		public Component[] GetComponents(Type t) => components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type t, bool includeInactive = false)
		{
			foreach (var go in SelfAndDescendants())
				if (includeInactive || go.activeInHierarchy || go == this) { var c = go.GetComponent(t); if (c != null) return c; }
			return null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			SelfAndDescendants().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();
		public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
		public Component GetComponentInParent(Type t)
		{
			// Inactive ancestors are searched too; Unity by default skips components on inactive
			// objects here.
			for (Transform tr = transform; tr != null; tr = tr.parent) { var c = tr.gameObject.GetComponent(t); if (c != null) return c; }
			return null;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			if (t == typeof(Transform) || t == typeof(RectTransform)) return transform;
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			Cloner.SerializedDefaults(c);
			components.Add(c);
			UnityHost.ComponentAdded(c);
			return c;
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (var ch in transform.children.ToList())
				foreach (var d in ch.gameObject.SelfAndDescendants()) yield return d;
		}

		public static GameObject Find(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool absolute = path.StartsWith("/");
			path = path.TrimStart('/');
			string first = path.Split('/')[0];
			string rest = path.Length > first.Length ? path.Substring(first.Length + 1) : null;
			foreach (var root in UnityHost.roots.ToList())
			{
				if (!root.activeInHierarchy) continue;
				IEnumerable<GameObject> candidates = absolute || rest != null ? new[] { root } : root.SelfAndDescendants();
				foreach (var go in candidates)
				{
					if (!go.activeInHierarchy || go.name != first) continue;
					if (rest == null) return go;
					var t = go.transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		public void SendMessage(string methodName) => UnityHost.SendMessage(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => UnityHost.SendMessage(this, methodName, value, true);
		/// <summary>
		/// options is ignored here, so RequireReceiver and DontRequireReceiver behave alike, unlike
		/// Unity, where only RequireReceiver reports a missing receiver; the Component overload
		/// below drops it as well.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) => UnityHost.SendMessage(this, methodName, value, true);
		public void SendMessage(string methodName, SendMessageOptions options) => UnityHost.SendMessage(this, methodName, null, false);
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null);
		public void BroadcastMessage(string methodName, object value)
		{
			foreach (var go in SelfAndDescendants().ToList()) if (go.activeInHierarchy) UnityHost.SendMessage(go, methodName, value, value != null);
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get => _gameObject; internal set => _gameObject = value; }
		public Transform transform => _gameObject?.transform;
		public override string name { get => _gameObject != null ? _gameObject.name : base.name; set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public Component GetComponent(string t) => gameObject.GetComponent(t);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public Component[] GetComponents(Type t) => gameObject.GetComponents(t);
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions o) => gameObject.SendMessage(methodName, value);
		public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => gameObject.BroadcastMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				UnityHost.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waitingOn;
		internal float waitUntil;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;
		public bool useGUILayout = true;
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => UnityHost.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName)
		{
			var m = UnityHost.FindMethod(GetType(), methodName, 0);
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopAllCoroutines() { foreach (var c in UnityHost.coroutines) if (c.owner == this) c.done = true; }
		public void Invoke(string methodName, float time) => UnityHost.AddInvoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => UnityHost.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => UnityHost.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => UnityHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		/// <summary>
		/// No Awake or OnEnable is called on the new instance, unlike Unity's CreateInstance.
		/// </summary>
		public static ScriptableObject CreateInstance(Type t) => (ScriptableObject)Activator.CreateInstance(t, true);
	}
}
