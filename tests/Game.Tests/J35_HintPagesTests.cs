/*
 * Drives the hint pages end to end. Level loads home and then gameScene for a chosen level, and
 * the tests click the help, buy-help, video and ad paths and read the counts back from PlayerPrefs
 * and the labels. A bought page is saved as a Tips{page}_{level} key set to 1. Tips and gold are
 * counts kept by GameManager. The help pages and the ad reward spend and fill the same tip count,
 * so a change on one path shows in the other's labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J35 hint pages (helpPanel, helpPanel_buy, GameManager's hint bookkeeping, readTipData) and J36 gold,
/// tips and the message box.</summary>
public class J35_HintPagesTests
{
	/// <summary>A run that went through home and entered the level's game scene; before runs ahead of the level.</summary>
	static GameManager Level(int level, System.Action before = null)
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		UnityHost.Step();
		// before runs once home has loaded and before a level is chosen, so prefs it sets are
		// already saved when gameScene starts.
		before?.Invoke();
		GameManager.cur_level = level;
		GameManager.GetInstance().SetCurLevel(level);
		GameManager.GetInstance().SetCurScene(1);
		GameHost.Load("gameScene");
		UnityHost.Step();
		return GameManager.GetInstance();
	}

	static string Text(string path) => GameHost.Find(path).GetComponent<Text>().text;

	[Fact]
	public void TheHelpButtonOpensTheFirstUnfinishedPageAndSpendsATipOnIt()
	{
		var gm = Level(2);
		// With page 1 marked done, Button_help opens page 2, the first unfinished page. It buys
		// that page with the single tip a fresh run starts with: Tips2_2 becomes 1 and the count
		// drops to 0.
		gm.changeCurPage(1);
		UnityHost.Click("Canvas_ui/Root/uiPanel/Button_help");
		UnityHost.Step();
		// Level 2 has 20 pages, so the progress label reads 2/20.
		Assert.Equal("2/20", Text("Canvas_ui/Root/helpPanel/root/jd/Text"));
		Assert.Equal("第2关 第2页", Text("Canvas_ui/Root/helpPanel/root/infoText"));
		Assert.True(GameHost.Find("Canvas_ui/Root/helpPanel/root/item1") != null);
		Assert.Equal(1, PlayerPrefs.GetInt("Tips2_2"));
		Assert.Equal(0, gm.getTipsCount());
		Assert.Equal("0", Text("Canvas_ui/Root/helpPanel/root/myGold/Text"));
		// Button_buyhelp shows how many pages have been bought, now one.
		Assert.Equal("1", Text("Canvas_ui/Root/uiPanel/Button_buyhelp/Text"));
		// No tip left: the page stays and the video offer opens.
		UnityHost.Click("Canvas_ui/Root/helpPanel/root/next");
		Assert.Equal("2/20", Text("Canvas_ui/Root/helpPanel/root/jd/Text"));
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/ADPanel"));
		UnityHost.Click("Canvas_ui/Root/helpPanel/root/return");
		UnityHost.Step();
		Assert.Null(GameHost.Find("Canvas_ui/Root/helpPanel"));
		// Reopened, the bought page shows again for free.
		UnityHost.Click("Canvas_ui/Root/uiPanel/Button_help");
		UnityHost.Step();
		Assert.Equal("2/20", Text("Canvas_ui/Root/helpPanel/root/jd/Text"));
		// The count stays at 0 because Tips2_2 is already set.
		Assert.Equal(0, gm.getTipsCount());
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void AFirstPageIsFreeOnLevelOneOrCostsFiveGoldAndTheGameWideFlagCountsOnlyForReqHelp12()
	{
		var gm = Level(1);
		gm.reqHelp12();
		Assert.NotNull(GameManager.helpPanelOBJ);
		Object.DestroyImmediate(GameManager.helpPanelOBJ);

		// On level 3 with 12 gold, the first page costs 5, which leaves 7, and sets Tips1_3. Level
		// 3 has 7 pages, hence 1/7.
		GameManager.cur_level = 3;
		PlayerPrefs.SetInt("goldCount", 12);
		gm.reqHelp12();
		Assert.Equal(7, gm.getGoldCount());
		Assert.Equal(1, PlayerPrefs.GetInt("Tips1_3"));
		UnityHost.Step();
		Assert.Equal("1/7", Text("Canvas_ui/Root/helpPanel/root/jd/Text"));
		// The tip count keeps its starting 1, so this path pays in gold only.
		Assert.Equal(1, gm.getTipsCount());
		Object.DestroyImmediate(GameManager.helpPanelOBJ);

		// With 3 gold, below the cost of 5, no panel opens and the gold is left untouched.
		GameManager.cur_level = 4;
		PlayerPrefs.SetInt("goldCount", 3);
		gm.reqHelp12();
		Assert.True(GameManager.helpPanelOBJ == null);
		Assert.Equal(3, gm.getGoldCount());
		// Setting allTip does not change reqHelp11, which still opens the waiting panel instead of
		// the pages.
		PlayerPrefs.SetInt("allTip", 1);
		gm.reqHelp11();
		Assert.True(GameManager.helpPanelOBJ == null);
		Assert.True(GameManager.waitingPanel != null);
		// The page text follows the device language; a language without its own rows reads the English ones.
		Application.systemLanguage = SystemLanguage.Korean;
		// With allTip set, reqHelp12 opens level 4's first page even with only 3 gold.
		gm.reqHelp12();
		Assert.True(GameManager.helpPanelOBJ != null);
		UnityHost.Step();
		Assert.Equal("level 4 page 1", Text("Canvas_ui/Root/helpPanel/root/infoText"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheOtherHintViewerCountsThePagesOfEachLevelItOpensOn()
	{
		// allTip is set through before, so it is already saved when the game scene starts.
		var gm = Level(3, () => PlayerPrefs.SetInt("allTip", 1));
		foreach (int level in new[] { 3, 2 })
		{
			GameManager.cur_level = level;
			GameHost.Load("gameScene");
			// helpPanel1 in the hint pages' view, in place of helpPanel.
			var view = PanelManager.GetInstance().LoadOther("help/helpPanel", GameHost.Find("Canvas_ui/Root").transform);
			var old = view.GetComponent<helpPanel>();
			var p = view.AddComponent<helpPanel1>();
			(p.item1, p.return_btn, p.lastBtn, p.next_btn, p.jdRoot, p.myGold, p.FreeGoldBtn) = (old.item1, old.return_btn, old.lastBtn, old.next_btn, old.jdRoot, old.myGold, old.FreeGoldBtn);
			// The serialized references are copied from helpPanel before it is destroyed at once,
			// so only helpPanel1, wired the same way, runs its start-up on the next step.
			Object.DestroyImmediate(old);
			UnityHost.Step();
			// The denominator is whatever setHelpMaxPage gives for that level, so the viewer has
			// to count pages again on each level it opens on.
			Assert.Equal("1/" + gm.setHelpMaxPage(level), Text("Canvas_ui/Root/helpPanel/root/jd/Text"));
		}
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheBoughtPagesViewerPagesThroughBoughtPagesAndRemembersWhereItWas()
	{
		// Pages 2 and 5 of level 2 are bought, so the viewer goes through 1/2 and 2/2 in that
		// order.
		Level(2, () => { PlayerPrefs.SetInt("Tips2_2", 1); PlayerPrefs.SetInt("Tips5_2", 1); });
		const string jd = "Canvas_ui/Root/uiPanel/helpPanel_buy/root/jd/Text";
		UnityHost.Click("Canvas_ui/Root/uiPanel/Button_buyhelp");
		UnityHost.Step();
		Assert.Equal("1/2", Text(jd));
		UnityHost.Click("Canvas_ui/Root/uiPanel/helpPanel_buy/root/next");
		Assert.Equal("2/2", Text(jd));
		Assert.False(GameHost.Find("Canvas_ui/Root/uiPanel/helpPanel_buy/root/next") != null);
		UnityHost.Click("Canvas_ui/Root/uiPanel/helpPanel_buy/root/return");
		UnityHost.Step();
		UnityHost.Click("Canvas_ui/Root/uiPanel/Button_buyhelp");
		UnityHost.Step();
		// Reopening lands on 2/2, the page it was left on.
		Assert.Equal("2/2", Text(jd));
		Assert.Empty(UnityHost.Errors);

		// Nothing bought: a message says so instead.
		Level(3);
		// Level 3 reloads with no Tips keys set, so Button_buyhelp shows message row 335 and opens
		// no viewer.
		UnityHost.Click("Canvas_ui/Root/uiPanel/Button_buyhelp");
		Assert.Null(GameHost.Find("Canvas_ui/Root/uiPanel/helpPanel_buy"));
		Assert.Equal("文本 335", Text("Canvas_ui/Root/messageBox/root/message"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void AVideoFromTheHintPagesAddsATipAndSaysSoInAMessageBox()
	{
		var gm = Level(1);
		// After reqHelp the tip count is 0, which leaves the video as the only source of a tip
		// here.
		gm.reqHelp();
		UnityHost.Step();
		Assert.Equal(0, gm.getTipsCount());
		// The click is made only once the SDK reports a video ready, after waiting at most 5 s.
		UnityHost.RunUntil(() => VivoSdkManager.Instance.IsVideoReady, 5);
		UnityHost.Click("Canvas_ui/Root/helpPanel/root/FreeGoldBtn");
		UnityHost.RunUntil(() => gm.getTipsCount() == 1, 5);
		Assert.Equal("1", Text("Canvas_ui/Root/helpPanel/root/myGold/Text"));
		// The box shows row 26 in message1 and row 336 in message.
		Assert.Equal("文本 26", Text("Canvas_ui/Root/messageBox/root/message1"));
		Assert.Equal("文本 336", Text("Canvas_ui/Root/messageBox/root/message"));
		UnityHost.Click("Canvas_ui/Root/messageBox/root/ok");
		UnityHost.Run(0.5f);
		Assert.Null(GameHost.Find("Canvas_ui/Root/messageBox"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheUnityAdsRewardAndGoldReachWhatThePlayerSees()
	{
		// Seeding cur_lookTimes with 1 makes the video shown below count as the second one.
		var gm = Level(1, () => PlayerPrefs.SetInt("cur_lookTimes", 1));
		// The second finished video rewards through setTipCount: the help pages spend the same count.
		gm.showAdPanel();
		UnityHost.Step();
		adShowPanel.instance.ShowRewardedAd();
		UnityHost.Run(0.2f);
		// A fresh run starts with one tip, so the reward brings the count to 2, and Button_help
		// shows the same number.
		Assert.Equal(2, gm.getTipsCount());
		Assert.Equal("2", Text("Canvas_ui/Root/uiPanel/Button_help/Text"));
		Assert.Null(GameHost.Find("Canvas_ui/Root/ADPanel"));

		// A purchase's gold ends the wait and shows on the bar.
		gm.BuyProduct("gold");
		// BuyProduct opens the waiting panel. AddGold closes it on the next step, and the bar
		// shows the new total as X5.
		var waiting = GameManager.waitingPanel;
		Assert.True(waiting != null);
		gm.AddGold(5);
		UnityHost.Step();
		Assert.True(waiting == null);
		Assert.Equal("X5", Text("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text"));
		Assert.Empty(UnityHost.Errors);
	}
}
