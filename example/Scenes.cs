using System.IO;
using UnityEngine;

/// <summary>
/// The engine's part of loading a scene: Unity would load the scene file; here the root objects that the
/// scene's start class needs are built from example/scenes/&lt;name&gt;.scene (the prefab form).
/// </summary>
public static class Scenes
{
	public static string Folder = Path.Combine(System.AppContext.BaseDirectory, "scenes");

	/// <summary>Makes the stand-in build each scene the game loads.</summary>
	public static void Install()
	{
		UnityHost.SceneLoader = name =>
		{
			string file = Path.Combine(Folder, name + ".scene");
			if (File.Exists(file)) UnityHost.BuildScene(file);
			else Debug.Log("[scene] no objects for " + name);
		};
	}

	/// <summary>Loads the first scene, as the player does when the game starts, with the store object that the
	/// first scene holds and keeps across loads: PayManager with its Unity IAP back-end (billing answers unpaid).</summary>
	public static void Start(string name = "home")
	{
		Install();
		Application.LoadLevel(name);
		var store = new GameObject("PayManager");
		Object.DontDestroyOnLoad(store);
		store.AddComponent<PayManager>().paybase = store.AddComponent<unityPay>();
		UnityHost.Step();
	}
}
