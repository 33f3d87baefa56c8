using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part (data folder, scenes, frame loop, input) and takes typed commands.
///   click PATH    click the active object at PATH (as GameObject.Find takes it, e.g. Canvas_ui/Root/homePanel/root/start_btn)
///   drag PATH DX DY   drag the object by (DX, DY)
///   press PATH    hold the pointer down on the object, until release
///   release       let go of the held object
///   enter PATH    move the pointer onto the object
///   slide PATH VALUE  move the object's Slider to VALUE
///   offline       the device loses its network from now on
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
		Console.WriteLine("commands: click PATH | drag PATH DX DY | press PATH | release | enter PATH | slide PATH VALUE | offline | wait SECONDS | list | quit");
		while (true)
		{
			Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) return 0;
			var parts = line.Trim().Split(' ', 2);
			var path = parts.Length > 1 ? parts[1].Trim() : "";
			try
			{
				switch (parts[0])
				{
					case "click": UnityHost.Click(path); UnityHost.Run(0.2f); break;
					case "drag":
						var d = path.Split(' ');
						UnityHost.Drag(UnityHost.Find(string.Join(" ", d[..^2])), new Vector2(F(d[^2]), F(d[^1])));
						UnityHost.Run(0.2f); break;
					case "press": UnityHost.Press(UnityHost.Find(path)); UnityHost.Step(); break;
					case "release": UnityHost.Release(); UnityHost.Run(0.2f); break;
					case "enter": UnityHost.Enter(UnityHost.Find(path)); UnityHost.Step(); break;
					case "slide":
						int cut = path.LastIndexOf(' ');
						UnityHost.Find(path[..cut]).GetComponent<Slider>().value = F(path[(cut + 1)..]);
						UnityHost.Run(0.2f); break;
					case "offline": StandInServer.Offline(); Application.internetReachability = NetworkReachability.NotReachable; break;
					case "wait": UnityHost.Run(F(path)); break;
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

	static float F(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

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
