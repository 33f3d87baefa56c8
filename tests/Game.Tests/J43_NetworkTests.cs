using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J43: more games, update check and region (MoreGameManager and its panels, upDataPanel, NetworkManager,
/// homePanel's remote switch) against the stand-in server, and offline.</summary>
public class J43_NetworkTests
{
	[Fact]
	public void OnlineTheGameGetsRegionSwitchMoreGamesAndTheUpdateOffer()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		var more = MoreGameManager.GetInstance();
		Assert.True(GameHost.UntilReal(() => GameManager.GetInstance().LocationCode != ""
			&& more.urlList.Count > 0 && more.iconInfo.Count == more.urlList.Count && more.isHaveInfo_home && homePanel.isOpen));
		Assert.Equal("CN", GameManager.GetInstance().LocationCode);   // the caller's address, 127.0.0.1, is in China
		Assert.Equal("http://203.0.113.10/game/101", more.urlList["1"]);
		Assert.Equal(new[] { "1" }, more.urlList.Keys);   // the served list names this game too (628): left out
		Assert.True(more.isHaveInfo && more.isHaveInfo_home);

		// The more-games list (JSZ's first button) shows one entry an icon; a click opens its page.
		more.showGameAD("Prefabs/public/gameMoreGame", "Canvas_ui/Root");
		var content = GameHost.Find("Canvas_ui/Root/gameMoreGame(Clone)/root/Scroll View/Viewport/Content").transform;
		Assert.Equal(more.urlList.Count, content.childCount);
		UnityHost.Click(content.GetChild(0).Find("1").gameObject);
		Assert.Equal("http://203.0.113.10/game/101", UnityHost.OpenedUrls.Last());

		// The platform tells the installed version; the served file names a newer one and its package.
		var pay = WX_ZFB_PayManager.GetInstance();
		pay.onReqGetVersion("1");
		Assert.True(GameHost.UntilReal(() => GameHost.Find("Canvas_ui/Root/upDataPanel") != null));
		Assert.Equal("当前版本：1-->最新版本：2", GameHost.Find("Canvas_ui/Root/upDataPanel/root/message").GetComponent<Text>().text);
		UnityHost.Click("Canvas_ui/Root/upDataPanel/root/ok");
		Assert.Equal("http://203.0.113.10/android_updata/game.apk", UnityHost.OpenedUrls.Last());
		GameHost.NoErrors();
	}

	[Fact]
	public void TheHomeMoreGamesStripClosesOnItsCloseButton()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		var strip = PanelManager.GetInstance().LoadOther("Prefabs/public/homeMoreGame", GameHost.Find("Canvas_ui/Root").transform);
		UnityHost.Click(strip.transform.Find("root/close").gameObject);
		UnityHost.Run(0.5f);
		Assert.True(strip == null);
		GameHost.NoErrors();
	}

	[Fact]
	public void OfflineEachRequestFailsAndTheGameGoesOn()
	{
		GameHost.Fresh();
		Application.internetReachability = NetworkReachability.NotReachable;
		int failed = 0;
		MoreGameManager.downLodeOver += ok => failed += ok ? 0 : 1;
		homePanel.isOpen = true;
		GameHost.Load("home");
		Assert.True(GameHost.UntilReal(() => failed == 2 && !homePanel.isOpen && UnityHost.Errors.Count > 0));
		var more = MoreGameManager.GetInstance();
		Assert.False(homePanel.isOpen);
		Assert.Equal("", GameManager.GetInstance().LocationCode);
		Assert.False(more.isHaveInfo || more.isHaveInfo_home);
		more.showGameAD();
		WX_ZFB_PayManager.GetInstance().onReqGetVersion("1");
		UnityHost.Run(1);
		Assert.Null(GameHost.Find("Canvas_ui/Root/gameMoreGame(Clone)"));
		Assert.Null(GameHost.Find("Canvas_ui/Root/upDataPanel"));
		UnityHost.Run(3);   // the no-net panel opens once
		Assert.Single(GameHost.Find("Canvas_ui/Root").GetComponentsInChildren<noNetPanel>());
		UnityHost.Click("Canvas_ui/Root/homePanel/root/voice_btn");
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/homePanel/voicePanel"));
		GameHost.NoErrors();
	}

	[Fact]
	public void TheTimeLookupFallsBackWhenItsFirstServiceAnswersAnError()
	{
		GameHost.Fresh(online: true);
		// The stand-in serves neither time service: the first answers 404, the second too, read as no time.
		var time = NetworkManager.GetTimeAsync();
		Assert.True(GameHost.UntilReal(() => time.IsCompleted));
		Assert.Equal(System.DateTime.MinValue, time.Result);
		Assert.Contains(StandInServer.Requests, u => u.Contains("time5a.pr"));
	}
}
