/*
 * Checks GameManager's level flow: unlocking levels, saving the current level and loading scenes
 * in order through loading, Passloading and home. Tests call GameManager's static members
 * directly, after home has loaded. They then follow UnityHost.LoadedScenes and TDGManager.Events,
 * which record each scene load and each begin, completed or failed event.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J3: level flow and scene loading (GameManager, SceneLoadManager, TDGManager).</summary>
public class J03_LevelFlowTests
{
	[Fact]
	public void PassLevelUnlocksTheNextAndLoadsThroughLoadingToGameScene()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		GameManager.cur_level = 3;
		// Called from level 3, passLevel(4) marks level 4 unlocked (state 1), saves it as the
		// current level and starts the load through the loading scene.
		GameManager.passLevel(4);
		Assert.Equal(1, GameManager.GetLevelState(4));
		Assert.Equal(4, GameManager.GetInstance().GetCurLevel());
		UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10);
		Assert.Equal(new[] { "home", "loading", "gameScene" }, UnityHost.LoadedScenes);
		Assert.Contains("begin:第4关游戏", TDGManager.Events);
		Assert.Contains("completed:第4关游戏", TDGManager.Events);
	}

	[Fact]
	public void LoadingPastTheLastLevelMarksTheGamePassedAndGoesHome()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		// One past Max_level has no scene, so loadLevel sets IsPassOver to 1 and the third loaded
		// scene is home instead of gameScene.
		GameManager.GetInstance().loadLevel(GameManager.Max_level + 1);
		Assert.Equal(1, GameManager.GetInstance().GetIsPassOver());
		UnityHost.RunUntil(() => UnityHost.LoadedScenes.Count == 3, 10);
		Assert.Equal("home", UnityHost.LoadedScenes.Last());
	}

	[Fact]
	public void WantedSceneAppliesToOneLoadOnly()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		GameManager.GetInstance().goHome("office");
		UnityHost.RunUntil(() => UnityHost.ActiveScene == "office", 10);
		Assert.Equal("", GameManager.wantGoToSceneName);
		// The level leaves without completing, so goHome records a failed event.
		Assert.Contains(TDGManager.Events, e => e.StartsWith("failed:"));
	}

	[Fact]
	public void PassLevelSly3GoesOnThroughPassloadingAndReturnToHomeEndsAtHome()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		GameManager.cur_level = 5;
		// From level 5, passLevel_sly3(9) unlocks level 6, the one after cur_level, while level 9
		// stays at state 0.
		GameManager.passLevel_sly3(9);
		Assert.Equal(1, GameManager.GetLevelState(6));
		Assert.Equal(0, GameManager.GetLevelState(9));
		UnityHost.Run(0.5f);
		Assert.Equal("Passloading", UnityHost.ActiveScene);
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 5));
		// Passloading goes home for a level outside 1..Max_level.
		GameManager.cur_level = GameManager.Max_level + 1;
		// Passloading chooses where to go from cur_level, so setting it past Max_level before the
		// load sends it home.
		Application.LoadLevelAsync("Passloading");
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "home", 5));
		GameManager.cur_level = 4;
		GameManager.GetInstance().returnToHome();
		Assert.True(UnityHost.RunUntil(() => UnityHost.LoadedScenes.Count == 7, 10));
		// The last two of seven loaded scenes are loading then home, so returnToHome also passes
		// through the loading scene.
		Assert.Equal(new[] { "loading", "home" }, UnityHost.LoadedScenes.Skip(5));
		Assert.Equal(122, GameManager.cur_level);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void ClearAdvancesThePassedLevelOnlyOneStepAtATime()
	{
		GameHost.Fresh();
		GameManager.cur_level = 1;
		// clear moves curPassLevel only when cur_level is one past it: level 1 sets it to 1, level
		// 3 is skipped as a gap, then level 2 moves it to 2.
		GameManager.GetInstance().clear();
		Assert.Equal(1, PlayerPrefs.GetInt("curPassLevel"));
		GameManager.cur_level = 3;
		GameManager.GetInstance().clear();
		Assert.Equal(1, PlayerPrefs.GetInt("curPassLevel"));
		GameManager.cur_level = 2;
		GameManager.GetInstance().clear();
		Assert.Equal(2, PlayerPrefs.GetInt("curPassLevel"));
	}

	[Fact]
	public void LevelEndObjectsMoveOnWhenTheirTriggerComes()
	{
		// g29_end after its delay, g4_nextlevel on a click and nextLevel on start pass to the next level.
		foreach (var trigger in new[] { "g29_end", "g4_nextlevel", "nextLevel" })
		{
			GameHost.Fresh(online: true);
			GameHost.Load("home");
			GameManager.cur_level = 2;
			var go = GameHost.Obj(trigger, GameHost.Find("Canvas_scene/PanelRoot").transform);
			// time = 1 delays g29_end, so at 0.9 s level 3 is still locked and by 1.2 s it is
			// unlocked; g4_nextlevel waits for its click, and nextLevel acts as soon as it starts.
			if (trigger == "g29_end") go.AddComponent<g29_end>().time = 1;
			else if (trigger == "g4_nextlevel") go.AddComponent<g4_nextlevel>();
			else go.AddComponent<nextLevel>();
			UnityHost.Run(0.9f);
			if (trigger == "g29_end") Assert.Equal(0, GameManager.GetLevelState(3));
			if (trigger == "g4_nextlevel") { Assert.Equal(0, GameManager.GetLevelState(3)); UnityHost.Click(go); }
			UnityHost.Run(0.3f);
			Assert.Equal(1, GameManager.GetLevelState(3));
			Assert.Equal(3, GameManager.GetInstance().GetCurLevel());
			Assert.Contains("completed:第3关游戏", TDGManager.Events);
			Assert.Equal("loading", UnityHost.LoadedScenes[1]);
			Assert.Empty(UnityHost.Errors);
		}
		// GoScene loads its own level as soon as it is shown, without unlocking anything.
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		// Created inactive so that level can be set on GoScene first; SetActive(true) then loads
		// level 6 at once.
		var g = GameHost.Obj("go", GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		g.AddComponent<GoScene>().level = 6;
		g.SetActive(true);
		Assert.Equal(6, GameManager.GetInstance().GetCurLevel());
		Assert.Equal(0, GameManager.GetLevelState(6));
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10));
		Assert.Empty(UnityHost.Errors);
	}
}
