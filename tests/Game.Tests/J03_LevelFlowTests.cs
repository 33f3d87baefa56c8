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
		Assert.Contains(TDGManager.Events, e => e.StartsWith("failed:"));
	}
}
