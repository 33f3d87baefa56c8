// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, Screen, Input, PlayerPrefs (kept in a
// file under persistentDataPath), attributes and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// unscaledTime always equals time here, whatever timeScale is. In Unity, the two drift
		/// apart while timeScale is not 1.
		/// </summary>
		public static float unscaledTime => time;
		/// <summary>
		/// This never restarts on a scene load. In Unity, it counts from the last load.
		/// </summary>
		public static float timeSinceLevelLoad => time;
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string line = kind + (message ?? "Null");
			UnityHost.Log.Add(line);
			if (UnityHost.EchoLog) Console.WriteLine(line);
		}
		public static void Log(object message) => Write("", message);
		public static void Log(object message, Object context) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogError(object message, Object context) => Write("Error: ", message);
		public static void LogException(Exception e) => Write("Exception: ", e);
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
		Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>A setting of the host (the stand-in's default is Chinese, the game's own language).</summary>
		public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;
		static string dataFolder;
		/// <summary>Set by the host; PlayerPrefs and the database live here.</summary>
		public static string persistentDataPath
		{
			get { if (dataFolder == null) { dataFolder = Path.Combine(Path.GetTempPath(), "game-data"); Directory.CreateDirectory(dataFolder); } return dataFolder; }
			set { dataFolder = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
		}
		public static string dataPath => AppContext.BaseDirectory;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate = -1;
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static bool runInBackground;
		public static string version = "1.0";
		public static string identifier = "com.game";
		public static string productName = "game";
		public static string loadedLevelName => UnityHost.ActiveScene;
		public static void OpenURL(string url) { UnityHost.OpenedUrls.Add(url); Debug.Log("[OpenURL] " + url); }
		public static void Quit() { UnityHost.QuitCalled = true; Debug.Log("[Quit]"); }
		public static void LoadLevel(string name) => UnityHost.RequestLoad(name);
		public static AsyncOperation LoadLevelAsync(string name) => UnityHost.RequestLoad(name);
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		public static int sleepTimeout;
		public static float dpi = 160;
	}


	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, down, up, downSeen, upSeen;
		internal static void Press(Vector3 p) { mousePosition = p; held = true; down = true; downSeen = false; }
		internal static void Release() { held = false; up = true; upSeen = false; }
		internal static void Hold() { if (down) downSeen = true; if (up) upSeen = true; }
		internal static void EndFrame() { if (downSeen) down = false; if (upSeen) up = false; }
		internal static void Clear() { held = down = up = downSeen = upSeen = false; mousePosition = Vector3.zero; }
		/// <summary>
		/// Only button 0 is tracked; other buttons always read false. Unity also reports the right
		/// and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool multiTouchEnabled;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		internal static void Reload()
		{
			values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
		}
		/// <summary>
		/// Each Set writes the whole file at once. Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, object v) { values[key] = JsonSerializer.SerializeToElement(v); Save(); }
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		public static void SetInt(string key, int value) => Set(key, new Dictionary<string, int> { ["i"] = value });
		public static void SetFloat(string key, float value) => Set(key, new Dictionary<string, float> { ["f"] = value });
		public static void SetString(string key, string value) => Set(key, new Dictionary<string, string> { ["s"] = value ?? "" });
		static bool Get(string key, string kind, out JsonElement e)
		{
			e = default;
			return key != null && values.TryGetValue(key, out var v) && v.TryGetProperty(kind, out e);
		}
		public static int GetInt(string key, int defaultValue = 0) => Get(key, "i", out var e) ? e.GetInt32() : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "f", out var e) ? e.GetSingle() : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, "s", out var e) ? e.GetString() : defaultValue;
		public static bool HasKey(string key) => key != null && values.ContainsKey(key);
		public static void DeleteKey(string key) { if (key != null && values.Remove(key)) Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type a, Type b) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
