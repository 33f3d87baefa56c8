/*
 * Checks the office start menu, which is reached from home by goHome; goHome sets the loading
 * scene's wanted scene for a single load. ToOffice clears the recorded scenes on arrival, so later
 * assertions on LoadedScenes see only what the office itself loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J2: the office start menu (OfficePanel, MenClick).</summary>
public class J02_OfficeTests
{
	const string Office = "Canvas_ui/Root/office";

	/// <summary>The game reaches the office from home, through the loading scene's one-shot wanted scene.</summary>
	static void ToOffice()
	{
		GameHost.Load("home");
		GameManager.GetInstance().goHome("office");
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "office", 10));
		UnityHost.LoadedScenes.Clear();
	}

	[Fact]
	public void StartOpensTheDoorAndLoadsTheSavedLevelAfterTwoSeconds()
	{
		GameHost.Fresh(online: true);
		PlayerPrefs.SetInt("curLevel", 2);
		ToOffice();
		var door = GameHost.Find(Office + "/men").transform;
		UnityHost.Click(Office + "/start_btn");
		// The start button is removed at once, so it cannot be pressed again while the door opens.
		Assert.Null(GameHost.Find(Office + "/start_btn"));
		UnityHost.Run(1.1f);
		// At 1.1 s the door has risen to y 300 but nothing has loaded; the load follows about a
		// second later.
		Assert.Equal(300f, door.localPosition.y, 1);
		Assert.Empty(UnityHost.LoadedScenes);
		UnityHost.Run(1f);
		Assert.Equal("loading", UnityHost.LoadedScenes.Last());
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10));
		Assert.Equal(2, GameManager.cur_level);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void PassedGameGetsThePromptAndEachButtonOpensItsPanel()
	{
		GameHost.Fresh(online: true);
		PlayerPrefs.SetInt("IsPassOver", 1);
		ToOffice();
		UnityHost.Click(Office + "/start_btn");
		// With IsPassOver set, 3 s pass with no scene loaded and the start button kept, because
		// the isPassGame prompt is shown instead.
		UnityHost.Run(3f);
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/isPassGame"));
		Assert.NotNull(GameHost.Find(Office + "/start_btn"));
		Assert.Empty(UnityHost.LoadedScenes);
		foreach (var (btn, panel) in new[] { ("redata_btn", "reData"), ("chengjiu_btn", "ChengJiuShowPanel"), ("infoBtn", "aboutPanel"),
			("voiedBtn", "voicePanel"), ("chenliepingBtn", "chenLiePingPanel") })
		{
			UnityHost.Click(Office + "/" + btn);
			UnityHost.Step();
			Assert.NotNull(GameHost.Find("Canvas_ui/Root/" + panel));
		}
		UnityHost.Click(Office + "/moGameBtn");
		Assert.Single(UnityHost.OpenedUrls);
		Assert.Empty(UnityHost.Errors);
	}
}
