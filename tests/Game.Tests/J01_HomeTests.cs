/*
 * Drives the home scene through the host harness and checks what its panel does when it wakes,
 * when each button is pressed and when the remote switch is fetched. Each test starts from
 * GameHost.Fresh and seeds PlayerPrefs before GameHost.Load, so the panel reads them as it wakes.
 * It then advances frames or clicks through UnityHost and asserts on the recorded Android calls,
 * loaded scenes, opened URLs and logged errors.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J1: the home screen (homePanel, ad_SQL, GameManager, VivoSdkManager, audioManager, PanelManager).</summary>
public class J01_HomeTests
{
	const string Home = "Canvas_ui/Root/homePanel";

	/// <summary>
	/// Re-resolved on every access, so it reads the label as it stands after the latest frame
	/// rather than a component cached earlier.
	/// </summary>
	static Text Gold => GameHost.Find(Home + "/root/Gold/Text").GetComponent<Text>();

	[Fact]
	public void HomeWakesSetsUpSdkStoreGoldMusicAndStartLoadsTheCurrentLevel()
	{
		// Fresh returns the data folder, where the save database file is expected to appear once
		// the panel has woken.
		string data = GameHost.Fresh(online: true);
		PlayerPrefs.SetInt("goldCount", 7);
		PlayerPrefs.SetInt("curLevel", 3);
		GameHost.Load("home");
		Assert.Equal("7", Gold.text);
		// 2.5 s of frames gives the delayed SDK init and ad requests time to fire before the Java
		// call log is read.
		UnityHost.Run(2.5f);
		var java = AndroidJavaObject.Calls.Select(c => c.Method).ToList();
		Assert.Contains("InitSDK", java);
		Assert.Contains("RequestInterstial", java);
		Assert.Contains("RequestVideo", java);
		Assert.True(File.Exists(Path.Combine(data, "infoBD" + GameManager.GameID + ".db")));
		Assert.True(GameHost.Find(Home).GetComponents<AudioSource>()[0].isPlaying);
		// The remote switch is fetched from the stand-in server, never from the address the code names.
		Assert.True(GameHost.UntilReal(() => homePanel.isOpen, 3));
		Assert.Contains(StandInServer.Requests, r => r.Contains("config.example/getgameinfo.php"));
		// The gold label follows each call: 7 + 5 = 12, then setGoldCount(-2) gives 10, so here
		// setGoldCount changes the count by its argument.
		GameManager.GetInstance().AddGold(5);
		Assert.Equal("12", Gold.text);
		GameManager.GetInstance().setGoldCount(-2);
		Assert.Equal("10", Gold.text);

		UnityHost.Click(Home + "/root/start_btn");
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10));
		// Start goes through the loading scene, and the level 3 seeded before load is the one
		// entered.
		Assert.Equal(new[] { "home", "loading", "gameScene" }, UnityHost.LoadedScenes);
		Assert.Equal(3, GameManager.cur_level);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void EachButtonDoesItsBranch()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		foreach (var (btn, panel) in new[] { ("voice_btn", "voicePanel"), ("about_btn", "aboutPanel"), ("Store_btn", "shopPanel"),
			("sport_btn", "DSPanel"), ("share_btn", "sharePanel") })
		{
			UnityHost.Click(Home + "/root/" + btn);
			// One frame lets the click handler create the panel, which is then destroyed so the
			// next button's lookup starts from nothing.
			UnityHost.Step();
			Assert.NotNull(GameHost.Find(Home + "/" + panel));
			Object.DestroyImmediate(GameHost.Find(Home + "/" + panel));
			Assert.Null(GameHost.Find(Home + "/" + panel));
		}
		UnityHost.Click(Home + "/root/Gold/add");
		Assert.NotNull(GameHost.Find(Home + "/shopPanel"));
		// The reset button turns for 0.73 s before its panel opens.
		UnityHost.Click(Home + "/root/reData_btn");
		UnityHost.Run(0.5f);
		Assert.Null(GameHost.Find(Home + "/reData"));
		UnityHost.Run(0.5f);
		Assert.NotNull(GameHost.Find(Home + "/reData"));
		foreach (var b in new[] { "feaceBook_btn", "wb_btn", "dianZan_btn", "MoreGame_btn" })
			UnityHost.Click(Home + "/root/" + b);
		Assert.Equal(4, UnityHost.OpenedUrls.Count);
		Assert.Contains("market://details?id=com.examplestudio.game", UnityHost.OpenedUrls);
		UnityHost.Click(Home + "/root/quitGameBtn");
		// The quit call reaches Java only after a short delay, hence the run before looking for
		// OnExitClick.
		UnityHost.Run(0.5f);
		Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "OnExitClick");
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void StartOffersRestartOnceThePassedGameOrTheLevelPickerWhenEnabled()
	{
		GameHost.Fresh(online: true);
		PlayerPrefs.SetInt("IsPassOver", 1);
		GameHost.Load("home");
		UnityHost.Click(Home + "/root/start_btn");
		UnityHost.Run(0.5f);
		Assert.NotNull(GameHost.Find(Home + "/reStartGame"));
		Assert.Equal(new[] { "home" }, UnityHost.LoadedScenes);
		// Confirming wipes the save and goes home through the loading scene.
		PlayerPrefs.SetInt("curLevel", 5);
		UnityHost.Click(Home + "/reStartGame/root/yes");
		Assert.Equal(0, GameManager.GetInstance().GetIsPassOver());
		Assert.Equal(1, GameManager.GetInstance().GetCurLevel());
		Assert.True(UnityHost.RunUntil(() => UnityHost.LoadedScenes.Count == 3, 10));
		Assert.Equal("home", UnityHost.LoadedScenes.Last());

		GameManager.是否开启选关 = true;
		UnityHost.Click(Home + "/root/start_btn");
		UnityHost.Run(0.5f);
		UnityHost.Click(Home + "/LevelPanel/root/4");
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10));
		Assert.Equal(4, GameManager.GetInstance().GetCurLevel());
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void RemoteSwitchTurnsOffOffline()
	{
		GameHost.Fresh();
		// isOpen is static and forced true first, so this passes only if the failed offline fetch
		// turns it back off within 3 real seconds.
		homePanel.isOpen = true;
		GameHost.Load("home");
		Assert.True(GameHost.UntilReal(() => !homePanel.isOpen, 3));
		// Offline, GameManager's region lookup (J43) fails in its async Start, which Unity only logs.
		GameHost.NoErrors();
	}
}
