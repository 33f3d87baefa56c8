using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts a level's game scene as the level flow does, and builds level content (close-ups) the way
/// the scene would hold it, for the J8–J15 tests.</summary>
internal static class Level
{
	/// <summary>A fresh run (or a restart with the same data folder) that has passed through home (the store and the ad SDK set up)
	/// and loaded "gameScene" for the given level and scene.</summary>
	public static string Start(int level, int scene = 1, string data = null)
	{
		data = GameHost.Fresh(data, online: true);
		GameHost.Load("home");
		UnityHost.Step();
		GameManager.cur_level = level;
		GameManager.cur_scene = scene;
		GameManager.GetInstance().SetCurLevel(level);
		GameManager.GetInstance().SetCurScene(scene);
		GameHost.Load("gameScene");
		return data;
	}

	public static Transform PanelRoot => GameObject.Find("Canvas_scene/PanelRoot").transform;
	public static Transform Slots => uiManager.instance.transform.Find("itemRoot/root/Viewport/root");
	public static string[] Bag => Enumerable.Range(0, Slots.childCount).Select(i => Slots.GetChild(i).name).ToArray();

	/// <summary>Builds one object tree written in the prefab form (its root written inactive, "- name"; "@paths"
	/// start at that root's name) under parent (default: the panel root), then activates it.</summary>
	public static GameObject Build(string plan, Transform parent = null, bool active = true)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, plan);
		GameObject root = UnityHost.BuildScene(file)[0];
		File.Delete(file);
		root.transform.SetParent(parent ?? PanelRoot, false);
		root.SetActive(active);
		return root;
	}

	/// <summary>Builds a close-up and opens it over the scene, as a scene button does (scenePanel_common).</summary>
	public static Transform Open(string plan)
	{
		var closeUp = Build(plan, null, false);
		gameSceneManager.instance.showPanel(closeUp.name, false, false);
		UnityHost.Run(0.7f);
		return closeUp.transform;
	}

	/// <summary>A scene panel with two buttons opening s1_guizi1/s1_guizi2 and a scene twin of the item g2_coin.</summary>
	public const string ScenePlan = @"
- scene1
  : scenePanel_common Cur_scene=1 btns=[@scene1/btn_1;@scene1/btn_2]
  + btn_1
    : Image
  + btn_2
    : Image
  + openGuiziRoot
  + getItemRoot
    + g2_coin
  + mask
    : Image
";

	/// <summary>Replaces the scene's blank first panel with the given one (named scene1) and opens it, as
	/// entering the scene does.</summary>
	public static GameObject Scene1(string plan)
	{
		Object.DestroyImmediate(PanelRoot.Find("scene1").gameObject);
		var scene = Build(plan);
		gameSceneManager.instance.showPanel("scene1");
		UnityHost.Step();
		return scene;
	}

	/// <summary>Puts an item in the bag and selects it, as a player's pickup and click on its slot do.</summary>
	public static void Hold(string item)
	{
		gameSceneManager.instance.getItem(null, item);
		uiManager.instance.selectItem(Slots.Find(item));
	}
}

/// <summary>J8: the game scene, the inventory bar and the item views.</summary>
public class J08_GameSceneTests
{
	[Fact]
	public void SceneRestoresTheBagAndItemsArePickedSelectedLookedAtAndUsed()
	{
		string data = Level.Start(2);
		Assert.True(Level.PanelRoot.Find("scene1").gameObject.activeSelf);
		var scene = gameSceneManager.instance;
		scene.getItem(null, "g2_key");
		var picked = GameHost.Obj("g2_rope", Level.PanelRoot.Find("scene1"));
		picked.AddComponent<Image>();
		scene.getItem(picked.transform, "g2_rope");
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g2_key", "g2_rope", "item", "item", "item" }, Level.Bag);
		Assert.True(Level.Slots.GetChild(1).Find("daoju").gameObject.activeSelf);

		// The bag slides in and stays open.
		UnityHost.Click("Canvas_ui/Root/uiPanel/beibao");
		UnityHost.Run(1);
		Assert.True(uiManager.instance.transform.Find("itemRoot").gameObject.activeSelf);

		UnityHost.Click(Level.Slots.GetChild(1).gameObject);
		Assert.Equal("g2_rope", scene.GetSelectOBJ().name);
		Assert.True(Level.Slots.GetChild(1).Find("Image_jihuo").gameObject.activeSelf);
		Assert.Equal("绳子", GameObject.Find("Canvas_ui/Root/ShowText/root").transform.GetChild(0).GetComponent<Text>().text);

		// The look button opens the item view over the scene; its return button goes back.
		UnityHost.Click("Canvas_ui/Root/uiPanel/look");
		UnityHost.Run(1);
		var view = Level.PanelRoot.Find("Event_zhi");
		Assert.Equal("一根结实的绳子", view.Find("miaoshu").GetComponent<Text>().text);
		UnityHost.Click(view.Find("return").gameObject);
		UnityHost.Run(0.5f);
		Assert.Null(Level.PanelRoot.Find("Event_zhi"));
		Assert.True(Level.PanelRoot.Find("scene1").gameObject.activeSelf);

		// Using the first item shifts the rest left; the bag survives a restart.
		scene.useItem("g2_key");
		Assert.Equal(new[] { "g2_rope", "item", "item", "item", "item" }, Level.Bag);
		Assert.Null(scene.GetSelectOBJ());
		// The refilled slot answers a tap again, with one listener.
		UnityHost.Click(Level.Slots.GetChild(0).gameObject);
		Assert.Equal("g2_rope", scene.GetSelectOBJ().name);
		Assert.Equal(1, Level.Slots.GetChild(0).GetComponent<Button>().onClick.GetListenerCount());
		Assert.Empty(UnityHost.Errors);
		Level.Start(2, 1, data);
		Assert.Equal(new[] { "g2_rope", "item", "item", "item", "item" }, Level.Bag);
		Assert.Empty(UnityHost.Errors);
		// Entered on level 122 (on the way home), the scene opens no panel and starts without error.
		Level.Start(122, 1, data);
		Assert.Empty(UnityHost.Errors);
	}
}
