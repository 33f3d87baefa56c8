/*
 * Tests that build map panels by hand under Canvas_scene/PanelRoot. They check that each map
 * restores its horizontal scroll from PlayerPrefs when enabled and saves it when destroyed.
 * Fresh(data) stands in for an app restart, so a value has to survive the reset to pass.
 */
using UnityEngine;
using Xunit;

/// <summary>J44: scene scrolling (MoveMap, MoveMap_s5/s6/s16) keeps the scroll offset across reloads.</summary>
public class J44_ScrollingTests
{
	/// <summary>
	/// The panel is created inactive and is only enabled once Content and the other fields are set.
	/// Content is set by reflection, so every map type passed in needs a public field named
	/// Content.
	/// </summary>
	static (GameObject panel, RectTransform content) Panel(string name, System.Type map)
	{
		var panel = GameHost.Obj(name, GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		var content = GameHost.Obj("Content", panel.transform).AddComponent<RectTransform>();
		var c = panel.AddComponent(map);
		map.GetField("Content").SetValue(c, content);
		return (panel, content);
	}

	[Fact]
	public void SceneScrollSetByChangeScenePositionIsFoundAgainAfterARestart()
	{
		string data = GameHost.Fresh();
		GameHost.Canvases();
		GameManager.cur_level = 2;
		// The key combines the scene number and the level, which gives "pos_scene3_2" here.
		PlayerPrefs.SetFloat("pos_scene" + 3 + "_" + GameManager.cur_level, -300);   // changeScenePosition's key
		var (panel, content) = Panel("scene3", typeof(MoveMap));
		panel.SetActive(true);
		UnityHost.Step();
		Assert.Equal(-300, content.localPosition.x);
		content.localPosition = new Vector3(-500, 0, 0);   // the player scrolls
		// Destroying the panel saves the scrolled -500, and that value, not the preset -300, comes
		// back after the restart.
		Object.Destroy(panel);
		UnityHost.Step();

		GameHost.Fresh(data);
		GameHost.Canvases();
		GameManager.cur_level = 2;
		(panel, content) = Panel("scene3", typeof(MoveMap));
		panel.SetActive(true);
		UnityHost.Step();
		Assert.Equal(-500, content.localPosition.x);
		GameHost.NoErrors();
	}

	[Fact]
	public void ASavedZeroFallsBackToTheStartAndEachLevelKeepsItsOwn()
	{
		GameHost.Fresh();
		GameHost.Canvases();
		GameManager.cur_level = 4;
		// A saved 0 for level 4 is treated as no value, so startPosX (-120) is used. Level 5's -80
		// is never read.
		PlayerPrefs.SetFloat("pos_scene1_4", 0);
		PlayerPrefs.SetFloat("pos_scene1_5", -80);
		var (panel, content) = Panel("scene1", typeof(MoveMap));
		panel.GetComponent<MoveMap>().startPosX = -120;
		panel.SetActive(true);
		UnityHost.Step();
		Assert.Equal(-120, content.localPosition.x);
		GameHost.NoErrors();
	}

	[Fact]
	public void LayeredMapRestoresItsScrollAndPlacesItsLayers()
	{
		GameHost.Fresh();
		GameHost.Canvases();
		// This map uses one key that does not depend on the level.
		PlayerPrefs.SetFloat("s5Position", -50);
		var (panel, content) = Panel("scene5", typeof(MoveMap_s5));
		var map = panel.GetComponent<MoveMap_s5>();
		map.store1 = GameHost.Obj("layer1", panel.transform).transform;
		map.store2 = GameHost.Obj("layer2", panel.transform).transform;
		map.layer1_width = 100;
		map.layer2_width = 100;
		panel.SetActive(true);
		UnityHost.Step();
		Assert.Equal(-50, content.localPosition.x);
		// With a scroll of -50 and layer widths of 100, the layers end up at 50 and 100.
		Assert.Equal(50, map.store1.localPosition.x);
		Assert.Equal(100, map.store2.localPosition.x);
		content.localPosition = new Vector3(-70, 0, 0);
		Object.Destroy(panel);
		UnityHost.Step();
		// Destroying the panel writes the current scroll of -70 back to the same key.
		Assert.Equal(-70, PlayerPrefs.GetFloat("s5Position"));
		GameHost.NoErrors();
	}
}
