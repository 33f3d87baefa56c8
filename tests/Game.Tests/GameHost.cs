using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test host: each test starts as a new run of the game would — static state as at process start, an empty
/// data folder, no objects — then builds what the engine would and steps the frame loop.
/// </summary>
public static class GameHost
{
	static readonly Assembly game = typeof(GameManager).Assembly;

	/// <summary>A fresh run: statics re-initialised, a new data folder (or the given one, to see a restart);
	/// online runs against the stand-in server, otherwise every request fails as offline.</summary>
	public static string Fresh(string dataFolder = null, bool online = false)
	{
		// No test reaches an address the game names: the proxy setting points at the stand-in server, or offline.
		if (online) StandInServer.Start(); else StandInServer.Offline();
		ResetStatics();
		dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		UnityHost.EchoLog = false;
		Application.systemLanguage = SystemLanguage.ChineseSimplified;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.persistentDataPath = dataFolder;
		UnityHost.Reset();
		UnityEngine.Random.InitState(1);
		Scenes.Install();
		return dataFolder;
	}

	/// <summary>Loads a scene as the game does (Application.LoadLevel), then runs its first frame.</summary>
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		UnityHost.Step();
	}

	/// <summary>The three canvases every scene of the game has, for tests that build a close-up themselves.</summary>
	public static void Canvases()
	{
		foreach (var (canvas, child) in new[] { ("Canvas_scene", "PanelRoot"), ("Canvas_ui", "Root"), ("Canvas_talk", "Root") })
			new GameObject(child).transform.SetParent(new GameObject(canvas).transform, false);
	}

	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static GameObject Find(string path) => GameObject.Find(path);

	/// <summary>No exception in the game's callbacks, but for the failed requests of an offline run: GameManager.Start's
	/// address lookup then ends its async method, which Unity only logs, and the game goes on.</summary>
	public static void NoErrors() => Assert.DoesNotContain(UnityHost.Errors, e => !(e is System.Net.WebException));

	/// <summary>Steps frames until cond holds, for at most realSeconds of real time (requests run on real time).</summary>
	public static bool UntilReal(Func<bool> cond, double realSeconds = 10)
	{
		var watch = System.Diagnostics.Stopwatch.StartNew();
		while (!cond())
		{
			if (watch.Elapsed.TotalSeconds > realSeconds) return false;
			UnityHost.Step();
			System.Threading.Thread.Sleep(5);
		}
		return true;
	}

	static System.Collections.Generic.Dictionary<FieldInfo, object> initial;

	/// <summary>Puts every static field of the game back to its value at process start (collections as new copies).</summary>
	static void ResetStatics()
	{
		if (initial == null)
		{
			initial = new System.Collections.Generic.Dictionary<FieldInfo, object>();
			foreach (var t in game.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
			}
		}
		foreach (var pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
	}

	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is System.Collections.IDictionary d)
		{
			var n = (System.Collections.IDictionary)Activator.CreateInstance(v.GetType());
			foreach (System.Collections.DictionaryEntry e in d) n.Add(e.Key, e.Value);
			return n;
		}
		if (v is System.Collections.IList l && !(v is Array))
		{
			var n = (System.Collections.IList)Activator.CreateInstance(v.GetType());
			foreach (var e in l) n.Add(e);
			return n;
		}
		return v;
	}
}
