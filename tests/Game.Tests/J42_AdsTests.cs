/*
 * Tests that drive the ad features through a simulated host. GameHost resets saved state and loads
 * scenes, and UnityHost advances frames and simulated time and sends clicks. Every native SDK call
 * is recorded in AndroidJavaObject.Calls, which Count tallies by method name. Each test starts
 * from GameHost.Fresh, and its asserted totals are exact, so one extra request or show made by the
 * game changes the result.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J42: ads (VivoSdkManager and its click handlers, adShowPanel, GameManager.showSDPanel/loadOver).</summary>
public class J42_AdsTests
{
	/// <summary>
	/// Counts the recorded native calls whose method name matches exactly, across the whole test so
	/// far.
	/// </summary>
	static int Count(string method) => AndroidJavaObject.Calls.Count(c => c.Method == method);

	/// <summary>
	/// Shared setup that brings the home scene up with the SDK initialised and the first ads
	/// already requested.
	/// </summary>
	static void Home()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		// The half second beyond the 2 s delay makes sure the delayed request has run before a
		// test acts.
		UnityHost.Run(2.5f);   // the SDK is up and has loaded the ads homePanel asks for after 2 s
	}

	[Fact]
	public void AFreeTipVideoGrantsOneTipOnceItCompletes()
	{
		Home();
		Assert.Equal(1, Count("InitSDK"));
		Assert.Equal(1, Count("RequestVideo"));
		// The grant is not immediate: the tip count stays at 1 until half a second of simulated
		// time lets the video show and finish, and then it becomes 2.
		GameManager.GetInstance().showSDPanel();
		Assert.Equal(1, GameManager.GetInstance().getTipsCount());
		UnityHost.Run(0.5f);
		Assert.Equal(1, Count("ShowVideo"));
		Assert.Equal(2, GameManager.GetInstance().getTipsCount());
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/messageBox"));
		Assert.Equal(2, Count("RequestVideo"));   // the next video is loaded
		GameHost.NoErrors();
	}

	[Fact]
	public void AfterGoingHomeAgainOneCallbackObjectAnswersTheNewManager()
	{
		Home();
		// Reloading home creates a new manager. Assert.Single checks that no second callback
		// handler was left behind, and the tip grant that follows shows that callbacks reach the
		// current manager.
		GameHost.Load("home");
		UnityHost.Run(2.5f);
		Assert.Single(Object.FindObjectsOfType<VivoSdkManager.VivoSdkCallbackHandler>());
		GameManager.GetInstance().showSDPanel();
		UnityHost.Run(0.5f);
		Assert.Null(GameHost.Find("Canvas_ui/Root/noAdsPanel"));
		Assert.Equal(2, GameManager.GetInstance().getTipsCount());
		GameHost.NoErrors();
	}

	[Fact]
	public void WithNoVideoReadyTheNoAdsPanelShowsAndNothingIsGranted()
	{
		// No time is run after loading, so no video is ready when showSDPanel is called.
		GameHost.Fresh();
		GameHost.Load("home");
		GameManager.GetInstance().showSDPanel();
		UnityHost.Run(0.5f);
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/noAdsPanel"));
		Assert.Equal(0, Count("ShowVideo"));
		Assert.Equal(1, Count("RequestVideo"));
		Assert.Equal(1, GameManager.GetInstance().getTipsCount());
		// The close button is clicked, and one Step is needed before the destroyed panel stops
		// being found.
		UnityHost.Click("Canvas_ui/Root/noAdsPanel/root/close");
		UnityHost.Step();
		Assert.Null(GameHost.Find("Canvas_ui/Root/noAdsPanel"));
		GameHost.NoErrors();
	}

	[Fact]
	public void AdPanelGrantsATipForEverySecondVideoAndKeepsTheCount()
	{
		// data keeps the saved state, so that Fresh(data) can act as a restart that keeps
		// PlayerPrefs.
		string data = GameHost.Fresh();
		GameHost.Load("home");
		UnityHost.Run(2.5f);
		GameManager.GetInstance().showAdPanel();
		UnityHost.Step();
		Assert.True(PanelManager.isUiShow);
		UnityHost.Click("Canvas_ui/Root/ADPanel/root/lookVedio");
		UnityHost.Run(0.5f);
		Assert.Null(GameHost.Find("Canvas_ui/Root/ADPanel"));
		Assert.False(PanelManager.isUiShow);
		Assert.Equal(1, PlayerPrefs.GetInt("cur_lookTimes"));
		Assert.Equal(1, GameManager.GetInstance().getTipsCount());

		// After the restart the second video finds cur_lookTimes at 1. It grants the tip (tips go
		// from 1 to 2) and resets the counter to 0, so a tip is granted on every second video.
		GameHost.Fresh(data);
		GameHost.Load("home");
		UnityHost.Run(2.5f);
		GameManager.GetInstance().showAdPanel();
		UnityHost.Step();
		UnityHost.Click("Canvas_ui/Root/ADPanel/root/lookVedio");
		UnityHost.Run(0.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("cur_lookTimes"));
		Assert.Equal(2, GameManager.GetInstance().getTipsCount());
		// A video finished through Unity Ads is counted and kept too.
		GameManager.GetInstance().showAdPanel();
		UnityHost.Step();
		// The Unity Ads path raises the same counter, from 0 to 1.
		adShowPanel.instance.ShowRewardedAd();
		UnityHost.Run(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("cur_lookTimes"));
		GameHost.NoErrors();
	}

	[Fact]
	public void LevelLoadShowsTheBannerAndOddLevelsFromThreeAnInterstitial()
	{
		Home();
		// Level 2 only requests and shows the banner. Level 3 adds an interstitial, and the banner
		// is not requested again.
		GameManager.cur_level = 2;
		GameManager.GetInstance().loadOver();
		Assert.Equal(1, Count("RequestBanner"));
		Assert.Equal(1, Count("ShowBanner"));
		Assert.Equal(0, Count("ShowInterstial"));
		GameManager.cur_level = 3;
		GameManager.GetInstance().loadOver();
		Assert.Equal(1, Count("ShowInterstial"));
		Assert.Equal(1, Count("RequestBanner"));
		UnityHost.Run(0.5f);
		Assert.Equal(2, Count("RequestInterstial"));   // closed: the next is loaded
		GameManager.cur_level = 4;
		// At level 4 the flow ends with one ShowVideo call after half a second.
		GameManager.GetInstance().loadOver();
		UnityHost.Run(0.5f);
		Assert.Equal(1, Count("ShowVideo"));
		GameHost.NoErrors();
	}

	[Fact]
	public void ClickHandlersUseTheManagerHomePanelBuilt()
	{
		Home();
		// The handlers are attached at runtime, and Step lets them initialise before they are
		// clicked.
		var ad = GameHost.Obj("adBtn", GameHost.Find("Canvas_ui/Root").transform);
		ad.AddComponent<Image>();
		ad.AddComponent<VivoAdClickHandler>().AdType = VivoAdClickHandler.Type.展示插页;
		var quit = GameHost.Obj("quitBtn", GameHost.Find("Canvas_ui/Root").transform);
		quit.AddComponent<Image>();
		quit.AddComponent<VivoQuitGameClickHandler>();
		UnityHost.Step();
		UnityHost.Click(ad);
		// Both clicks happen in the same frame, and only one interstitial is shown.
		UnityHost.Click(ad);   // throttled: one show
		Assert.Equal(1, Count("ShowInterstial"));
		UnityHost.Click(quit);
		// Quitting is only checked after 0.2 s of simulated time.
		UnityHost.Run(0.2f);
		Assert.True(UnityHost.QuitCalled);
		GameHost.NoErrors();
	}
}
