using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part (data folder, scenes, frame loop, input) and takes typed commands.
///   click PATH    click the active object at PATH (as GameObject.Find takes it, e.g. Canvas_ui/Root/homePanel/root/start_btn)
///   wait SECONDS  let simulated time pass
///   list          the active objects, with their texts
///   quit
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string data = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "example-data");
		Application.persistentDataPath = data;
		// The game's addresses go to the stand-in server on this machine (the proxy setting), never out.
		StandInServer.Start();
		UnityHost.Reset();
		Console.WriteLine("data folder: " + data);
		Scenes.Start("home");
		UnityHost.Run(1.5f);
		Console.WriteLine("commands: click PATH | wait SECONDS | list | quit");
		while (true)
		{
			Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) return 0;
			var parts = line.Trim().Split(' ', 2);
			try
			{
				switch (parts[0])
				{
					case "click": UnityHost.Click(parts[1].Trim()); UnityHost.Run(0.2f); break;
					case "wait": UnityHost.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)); break;
					case "list": List(); break;
					case "quit": return 0;
					case "": break;
					default: Console.WriteLine("unknown command " + parts[0]); break;
				}
			}
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
			if (UnityHost.QuitCalled) return 0;
		}
	}

	static void List()
	{
		Console.WriteLine("scene: " + UnityHost.ActiveScene);
		foreach (var go in UnityHost.ActiveObjects())
		{
			var text = go.GetComponent<Text>();
			Console.WriteLine("  " + UnityHost.PathOf(go) + (text != null && text.text != "" ? "  \"" + text.text + "\"" : ""));
		}
	}
}
