/*
 * Follows the death sequence from a level-1 game scene. A deadOP step saves a position, fades to
 * black, reloads the level through the loading scene and shows a revive talk once; the fade
 * components remove themselves on their own timers. UnityHost.LoadedScenes records every scene
 * load in order, so its count and its entries show how far a reload has got.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J39 death sequence (deadOP, BlackScreen, deadheiping, heiping, lingping).</summary>
public class J39_DeathTests
{
	static void Level1()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		UnityHost.Step();
		GameManager.cur_level = 1;
		GameManager.GetInstance().SetCurLevel(1);
		GameManager.GetInstance().SetCurScene(1);
		GameHost.Load("gameScene");
		UnityHost.Step();
	}

	static GameObject Talk => GameHost.Find("Canvas_talk/Root/talkPanel");

	[Fact]
	public void DyingFadesToBlackReloadsTheLevelAndShowsTheReviveTalkOnce()
	{
		Level1();
		var opened = GameHost.Obj("opened", GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		// The objects in the list are activated at once and g1_pos is saved with 3.5 before any
		// fade runs.
		J31_DialogueTests.Step<deadOP>("fall", d => { d.toscreen = 1; d.deadToLiveTalkId = 3; d.pos_name = "g1_pos"; d.pos = 3.5f; d.完成后要打开的物体列表 = new[] { opened }; });
		Assert.True(opened.activeSelf);
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("g1_pos"));
		Assert.NotNull(GameHost.Find("Canvas_scene/PanelRoot/BlackScreen"));
		// After 3.5 s the scene is still gameScene. The reload comes later, and the wait below
		// catches it.
		UnityHost.Run(3.5f);
		Assert.Equal("gameScene", UnityHost.ActiveScene);
		UnityHost.RunUntil(() => UnityHost.LoadedScenes.Count == 4, 10);
		Assert.Equal(new[] { "home", "gameScene", "loading", "gameScene" }, UnityHost.LoadedScenes);
		UnityHost.RunUntil(() => Talk != null && Talk.transform.Find("next").gameObject.activeSelf, 5);
		Assert.Equal("对话 3-1", Talk.transform.Find("info/Text").GetComponent<Text>().text);
		// The saved revive talk id is deleted after use, so loading level 1 again shows no talk.
		Assert.False(PlayerPrefs.HasKey("deadToLiveTalkId"));

		GameManager.GetInstance().loadLevel(1);
		UnityHost.RunUntil(() => UnityHost.LoadedScenes.Count == 6, 10);
		UnityHost.Run(1);
		Assert.Null(Talk);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void ADeathTalkLeadsToLoadingWhenItEndsAndTheFadesRemoveThemselves()
	{
		Level1();
		var ui = GameHost.Find("Canvas_ui/Root").transform;
		GameObject Fade<T>(string name) where T : Component
		{
			var go = GameHost.Obj(name, ui, false);
			GameHost.Obj("black", go.transform).AddComponent<Image>();
			go.AddComponent<T>();
			go.SetActive(true);
			return go;
		}
		var dead = Fade<deadheiping>("dead");
		var black = Fade<heiping>("black");
		var light = Fade<lingping>("light");
		// After 2.1 s heiping and lingping have destroyed themselves and deadheiping is near
		// black. It goes after about 2 s more.
		UnityHost.Run(2.1f);
		Assert.True(black == null && light == null);
		Assert.True(dead.transform.GetChild(0).GetComponent<Image>().color.a > 0.9f);
		UnityHost.Run(2);
		Assert.True(dead == null);

		// This showDead call plays a talk. Only two scenes are loaded until pass is clicked; then
		// loading follows.
		GameManager.GetInstance().showDead(0, 1, "", 0);
		UnityHost.RunUntil(() => Talk != null && Talk.transform.Find("next").gameObject.activeSelf, 5);
		UnityHost.Run(3.2f);
		Assert.Equal(2, UnityHost.LoadedScenes.Count);
		UnityHost.Click("Canvas_talk/Root/talkPanel/pass");
		UnityHost.Run(0.2f);
		Assert.Equal("loading", UnityHost.LoadedScenes[2]);
		Assert.Empty(UnityHost.Errors);
	}
}
