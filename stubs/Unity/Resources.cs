// Stand-in for the Unity engine (UnityEngine): Resources (loads from the Resources/ folder beside the game:
// .prefab files in the plain text form documented in the README, text files as TextAsset, images as blank
// Sprite/Texture2D, .asset files as JSON ScriptableObjects), AsyncOperation, WWW over real HTTP, JsonUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
		public int priority;
	}
	public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExt = { ".json", ".txt", ".xml", ".bytes", ".csv" };
		static readonly string[] imageExt = { ".png", ".jpg" };
		static readonly string[] audioExt = { ".mp3", ".wav", ".ogg" };

		public static Object Load(string path) => Load(path, null);
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string key = path + "|" + type;
			if (cache.TryGetValue(key, out var hit) && hit) return hit;
			var o = LoadUncached(path, type);
			if (o != null) cache[key] = o;
			return o;
		}
		/// <summary>
		/// The request is already finished when it is returned, with the asset loaded, whereas
		/// Unity's LoadAsync request completes over later frames.
		/// </summary>
		public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path), isDone = true, progress = 1 };
		public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path), isDone = true, progress = 1 };
		/// <summary>
		/// Nothing is unloaded here and the operation reports itself finished at once; Unity frees
		/// the assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };

		static string Find(string path, params string[] exts)
		{
			foreach (var e in exts) { var f = Path.Combine(UnityHost.ResourcesRoot, path + e); if (File.Exists(f)) return f; }
			return null;
		}

		static Object LoadUncached(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string f;
			bool any = type == null || type == typeof(Object);
			if ((any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && (f = Find(path, ".prefab")) != null)
			{
				var go = PrefabReader.Read(f, name);
				return type != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
			}
			if ((any || type == typeof(TextAsset)) && (f = Find(path, textExt)) != null)
				return new TextAsset(File.ReadAllText(f)) { name = name };
			if ((any || type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture)) && (f = Find(path, imageExt)) != null)
			{
				// The image file's content is never read: every image gives a blank 4x4 texture,
				// where Unity gives the stored image at its real size.
				var tex = new Texture2D(4, 4) { name = name };
				if (type == typeof(Texture2D) || type == typeof(Texture)) return tex;
				return Sprite.Create(tex, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
			}
			if ((any || type == typeof(AudioClip)) && (f = Find(path, audioExt)) != null)
				return new AudioClip { name = name };
			// Only a load typed as a ScriptableObject reaches .asset files, so Load(path) with no
			// type or with Object gives null for them, while Unity's untyped Load returns whatever
			// asset sits at the path.
			if (type != null && typeof(ScriptableObject).IsAssignableFrom(type) && (f = Find(path, ".asset")) != null)
			{
				var so = ScriptableObject.CreateInstance(type);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(f), so);
				so.name = name;
				return so;
			}
			return null;
		}
	}

	/// <summary>Reads the plain prefab form (README, "The prefab and scene form").</summary>
	internal static class PrefabReader
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Type ComponentType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			// Like Unity's script assembly, the game's own assembly is loaded before its types are looked up.
			try { Assembly.Load("Game"); } catch (Exception) { }
			t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
				.Where(x => typeof(Component).IsAssignableFrom(x) && (x.FullName == name || x.Name == name))
				.OrderBy(x => x.FullName == name ? 0 : 1).FirstOrDefault();
			return types[name] = t ?? throw new InvalidDataException("unknown component " + name);
		}

		internal static GameObject Read(string file, string rootName) => Read(File.ReadAllLines(file), file, rootName, false);

		/// <summary>Reads a scene file (the prefab form with several root objects) under a holder object.</summary>
		internal static GameObject ReadScene(string file) => Read(File.ReadAllLines(file), file, "scene", true);

		static GameObject Read(string[] lines, string file, string rootName, bool scene)
		{
			var stack = new List<(int indent, GameObject go)>();
			var fieldsToSet = new List<(Component c, string field, string value)>();
			GameObject root = null;
			bool was = UnityHost.buildingAsset;
			UnityHost.buildingAsset = true;
			try
			{
				for (int n = 0; n < lines.Length; n++)
				{
					string raw = lines[n];
					string line = raw.Trim();
					if (line.Length == 0 || line.StartsWith("#")) continue;
					int indent = raw.Length - raw.TrimStart(' ').Length;
					if (line[0] == '+' || line[0] == '-')
					{
						string objName = line.Substring(1).Trim();
						int tagAt = objName.LastIndexOf(" tag=");
						while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
						var go = new GameObject(tagAt < 0 ? objName : objName.Substring(0, tagAt), true);
						if (tagAt >= 0) go.tag = objName.Substring(tagAt + 5);
						go._activeSelf = line[0] == '+';
						if (stack.Count == 0 && scene) { root = root ?? new GameObject(rootName, true); stack.Add((-1, root)); }
						if (stack.Count == 0)
						{
							if (root != null) throw new InvalidDataException(file + ":" + (n + 1) + ": a prefab has one root object");
							root = go;
						}
						else go.transform.SetParent(stack[stack.Count - 1].go.transform, false);
						stack.Add((indent, go));
					}
					else if (line[0] == ':')
					{
						var owner = stack.LastOrDefault(s => s.indent < indent).go ?? throw new InvalidDataException(file + ":" + (n + 1) + ": component without object");
						var parts = Tokens(line.Substring(1));
						var type = ComponentType(parts[0]);
						var c = owner.GetComponent(type) ?? owner.AddComponent(type);
						foreach (var p in parts.Skip(1))
						{
							int eq = p.IndexOf('=');
							fieldsToSet.Add((c, p.Substring(0, eq), p.Substring(eq + 1)));
						}
					}
					else throw new InvalidDataException(file + ":" + (n + 1) + ": a line starts with +, - or :");
				}
				if (root == null) throw new InvalidDataException(file + ": empty prefab");
				root.name = rootName;
				foreach (var (c, field, value) in fieldsToSet) Assign(c, field, value, root);
			}
			finally { UnityHost.buildingAsset = was; }
			return root;
		}

		static List<string> Tokens(string s)
		{
			var list = new List<string>(); var sb = new StringBuilder(); bool quoted = false;
			for (int i = 0; i < s.Length; i++)
			{
				char ch = s[i];
				if (quoted && ch == '\\' && i + 1 < s.Length) { char nx = s[++i]; sb.Append(nx == 'n' ? '\n' : nx); continue; }
				if (ch == '"') { quoted = !quoted; continue; }
				if (ch == ' ' && !quoted) { if (sb.Length > 0) { list.Add(sb.ToString()); sb.Clear(); } continue; }
				sb.Append(ch);
			}
			if (sb.Length > 0) list.Add(sb.ToString());
			return list;
		}

		static void Assign(Component c, string name, string value, GameObject root)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = c.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, all | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(c, Convert(value, f.FieldType, root)); return; }
				var p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType, root)); return; }
			}
			throw new InvalidDataException(c.GetType().Name + " has no field " + name);
		}

		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		internal static object Convert(string v, Type t, GameObject root)
		{
			if (t == typeof(string)) return v;
			if (t == typeof(int)) return int.Parse(v, CultureInfo.InvariantCulture);
			if (t == typeof(float)) return F(v);
			if (t == typeof(bool)) return bool.Parse(v);
			if (t.IsEnum) return Enum.Parse(t, v);
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Vector4))
			{
				var n = v.Split(',').Select(F).ToArray();
				float At(int i, float d) => i < n.Length ? n[i] : d;
				if (t == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
				if (t == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
				if (t == typeof(Vector4)) return new Vector4(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
				return new Color(At(0, 1), At(1, 1), At(2, 1), At(3, 1));
			}
			if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t)) return Calls(v, t, root);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = v.Trim('[', ']').Split(';', StringSplitOptions.RemoveEmptyEntries).Select(x => Convert(x.Trim(), et, root)).ToList();
				if (t.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
				var l = (System.Collections.IList)Activator.CreateInstance(t); foreach (var i in items) l.Add(i); return l;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (v == "null") return null;
				if (v.StartsWith("@"))
				{
					string path = v.Substring(1);
					var tr = path == "." || path == "" ? root.transform : root.transform.Find(path) ?? throw new InvalidDataException("no object " + path + " in prefab " + root.name);
					if (t == typeof(GameObject)) return tr.gameObject;
					return tr.gameObject.GetComponent(t) ?? throw new InvalidDataException(path + " has no " + t.Name);
				}
				var asset = typeof(Component).IsAssignableFrom(t) ? (Resources.Load(v, typeof(GameObject)) as GameObject)?.GetComponent(t) : Resources.Load(v, t);
				return asset ?? throw new InvalidDataException("no resource " + v + " of type " + t.Name);
			}
			return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
		}
		/// <summary>An event's stored calls, as the inspector keeps them: "[@path:Component.Method(argument);…]", the
		/// argument (at most one) in the form of the method's parameter.</summary>
		static object Calls(string v, Type t, GameObject root)
		{
			var ev = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(t, true);
			foreach (var call in v.Trim('[', ']').Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				int open = call.IndexOf('('), colon = call.LastIndexOf(':', open < 0 ? call.Length - 1 : open), dot = call.LastIndexOf('.', open < 0 ? call.Length - 1 : open);
				string arg = open < 0 ? null : call.Substring(open + 1, call.LastIndexOf(')') - open - 1);
				var type = ComponentType(call.Substring(colon + 1, dot - colon - 1));
				string name = call.Substring(dot + 1, (open < 0 ? call.Length : open) - dot - 1);
				var target = (Component)Convert(call.Substring(0, colon), type, root);
				var method = type.GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1))
					?? throw new InvalidDataException(type.Name + " has no public method " + name + " taking " + (arg == null ? "no argument" : "one argument"));
				ev.persistentCalls.Add(new UnityEngine.Events.UnityEventBase.PersistentCall
				{ target = target, method = method, argument = arg == null ? null : Convert(arg, method.GetParameters()[0].ParameterType, root) });
			}
			return ev;
		}
	}

	/// <summary>Real HTTP through HttpClient (which honours the http_proxy setting).</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		// A client a request: a handler takes the proxy setting when it is made, and a test may change it (online/offline).
		static HttpClient NewClient() => new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<(byte[] body, string error)> request;
		public string url { get; }
		public WWW(string url)
		{
			this.url = url;
			request = Task.Run(async () =>
			{
				try
				{
					using var client = NewClient();
					using var resp = await client.GetAsync(url);
					var body = await resp.Content.ReadAsByteArrayAsync();
					return resp.IsSuccessStatusCode ? (body, (string)null) : (body, (int)resp.StatusCode + " " + resp.ReasonPhrase);
				}
				catch (Exception e) { return (new byte[0], e.GetBaseException().Message); }
			});
		}
		public bool isDone => request.IsCompleted;
		public override bool keepWaiting => !isDone;
		/// <summary>
		/// Only 0 or 1 here, unlike Unity, which reports partial download progress.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		public string error => isDone ? request.Result.error : null;
		public byte[] bytes => isDone ? request.Result.body : new byte[0];
		public string text => isDone ? Encoding.UTF8.GetString(request.Result.body) : "";
		/// <summary>
		/// Always a new blank 4x4 texture; the downloaded bytes are not decoded into an image as
		/// Unity does.
		/// </summary>
		public Texture2D texture => new Texture2D(4, 4);
		/// <summary>
		/// Does nothing here, so a request still running is not stopped, unlike Unity's Dispose.
		/// </summary>
		public void Dispose() { }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
		public static object FromJson(string json, Type t) => JsonSerializer.Deserialize(json, t, options);
		public static void FromJsonOverwrite(string json, object target)
		{
			using var doc = JsonDocument.Parse(json);
			foreach (var p in doc.RootElement.EnumerateObject())
			{
				// Private fields are filled as well, whereas Unity's JsonUtility writes only
				// public fields and those marked SerializeField.
				var f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) f.SetValue(target, JsonSerializer.Deserialize(p.Value.GetRawText(), f.FieldType, options));
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; public int buildIndex; public bool isLoaded; }
	public enum LoadSceneMode { Single, Additive }
	public static class SceneManager
	{
		public static void LoadScene(string name) => UnityHost.RequestLoad(name);
		/// <summary>
		/// The mode is ignored: an Additive load also destroys the current scene's objects, as
		/// Single does, unlike Unity, which keeps them.
		/// </summary>
		public static void LoadScene(string name, LoadSceneMode mode) => UnityHost.RequestLoad(name);
		public static AsyncOperation LoadSceneAsync(string name) => UnityHost.RequestLoad(name);
		/// <summary>
		/// buildIndex is always 0 here, where Unity gives the scene's index in the build settings.
		/// </summary>
		public static Scene GetActiveScene() => new Scene { name = UnityHost.ActiveScene, isLoaded = true };
	}
}

namespace UnityEngine.Networking
{
	/// <summary>Imported by the game, not called: a placeholder so the namespace exists.</summary>
	public class UnityWebRequest { }
}

namespace UnityEngine.iOS
{
	/// <summary>Imported by the game, not called: a placeholder so the namespace exists.</summary>
	public static class Device { }
}
