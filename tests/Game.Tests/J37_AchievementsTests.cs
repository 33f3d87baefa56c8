/*
 * Checks achievements, endings and collectibles against a run that has opened home. Game steps and
 * components run, then the tests read what they saved in PlayerPrefs (CJManagerText, EndEventKey,
 * Look_EndEventKey, allclpItems, the cj keys) and what the office panels show. Achievement names
 * are kept as one comma-separated string in unlock order, and each name is added only once. Small
 * scenes are built by hand: children are made and fields wired while the object is inactive, then
 * it is activated and stepped so its start-up code sees them. Timed closes are waited out with
 * UnityHost.Run before checking that a panel is gone.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J37 achievements (GameManager.showCJ and its callers, the achievement lists, WRText) and J38 endings and
/// collectibles.</summary>
public class J37_AchievementsTests
{
	/// <summary>
	/// Scene-side parent for the hand-built objects, apart from the Canvas_ui tree where the lists
	/// and text panels open.
	/// </summary>
	static Transform PanelRoot => GameHost.Find("Canvas_scene/PanelRoot").transform;

	/// <summary>A run that has opened the home scene (canvases, text tables, sound, ad SDK).</summary>
	static void Start()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		UnityHost.Step();
	}

	/// <summary>
	/// True when the path resolves. It is used both for whole panels and for the yes and no markers
	/// inside tiles.
	/// </summary>
	static bool Shown(string path) => GameHost.Find(path) != null;

	[Fact]
	public void DeathsUnlockAchievementsThatTheStartMenuListShows()
	{
		Start();
		// Three deadTimeAdd steps leave both death achievements saved, once each and in unlock
		// order.
		for (int i = 0; i < 3; i++) J31_DialogueTests.Step<deadTimeAdd>("dead" + i, t => { });
		UnityHost.Step();
		Assert.Equal("deadOnceTime,dead_5_Time", PlayerPrefs.GetString("CJManagerText"));
		GameHost.Load("office");
		// The tiles are named differently from the saved keys, so the list maps each key to its
		// tile and marks it yes or no.
		UnityHost.Click("Canvas_ui/Root/office/chengjiu_btn");
		const string tiles = "Canvas_ui/Root/ChengJiuShowPanel/root/content/";
		Assert.True(Shown(tiles + "初遇死神/yes"));
		Assert.True(Shown(tiles + "死神茶会/yes"));
		Assert.True(Shown(tiles + "视频达人/no"));
		UnityHost.Click("Canvas_ui/Root/ChengJiuShowPanel/root/close");
		UnityHost.Step();
		Assert.False(Shown("Canvas_ui/Root/ChengJiuShowPanel"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheAllAchievementsBadgeShowsOnlyOnceFifteenAreUnlocked()
	{
		Start();
		GameHost.Load("office");
		// These fourteen names leave AllCJ hidden. Adding one more, fifteen in all, shows it.
		string all = "视频达人,神仙救我,天降提示,充值任意金额,deadOnceTime,dead_5_Time,高空坠物,打电话猝死,无限循环,凶灵索命,我全都要,游戏达人,搜寻达人,收集癖";
		foreach (var saved in new[] { all, all + ",精品游戏鉴赏家" })
		{
			PlayerPrefs.SetString("CJManagerText", saved);
			UnityHost.Click("Canvas_ui/Root/office/chengjiu_btn");
			var panel = GameHost.Find("Canvas_ui/Root/ChengJiuShowPanel");
			Assert.Equal(saved != all, panel.transform.Find("root/AllCJ").gameObject.activeSelf);
			// Destroyed at once so the next click opens a new list that reads the new string.
			Object.DestroyImmediate(panel);
		}
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void AchievementCallersRecordOnceWithTheirEndingKeys()
	{
		Start();
		var gm = GameManager.GetInstance();
		// Four lookVedioAD calls account for the first two names in the saved string.
		for (int i = 0; i < 4; i++) gm.lookVedioAD();
		gm.SetCurLevel(1);
		GameManager.cur_level = 1;
		J31_DialogueTests.Step<showCJPanel>("phone1", t => t.CJName = "打电话猝死");
		J31_DialogueTests.Step<showAllGoodEnd>("end1", t => { });
		UnityHost.Step();
		gm.SetCurLevel(2);
		GameManager.cur_level = 2;
		J31_DialogueTests.Step<showCJPanel>("phone2", t => t.CJName = "打电话猝死");
		J31_DialogueTests.Step<showAllGoodEnd>("end2", t => { });
		UnityHost.Step();
		// Each name appears once even though both levels reached it. EndEventKey keeps its own
		// comma-separated list of ending keys.
		Assert.Equal("天降提示,神仙救我,打电话猝死,我全都要", PlayerPrefs.GetString("CJManagerText"));
		Assert.Equal("白天打电话,心动,晚上打电话", PlayerPrefs.GetString("EndEventKey"));

		// The credits offer two achievements; either one taken hides both, then and at the next start.
		GameObject Credits()
		{
			// Builds a new credits object on each call. Both names are set before activation so
			// showAD can compare them with the saved list at start.
			var go = GameHost.Obj("credits", PanelRoot, false);
			GameHost.Obj("content", go.transform);
			var ad = go.AddComponent<showAD>();
			ad.content = go.transform.Find("content");
			ad.zhichiBtn = GameHost.Obj("zhichi", go.transform).transform;
			ad.guanwanBtn = GameHost.Obj("guanwan", go.transform).transform;
			ad.zhichi_string = "精品游戏共建人"; ad.guanwanBtn_string = "精品游戏鉴赏家";
			go.SetActive(true);
			UnityHost.Step();
			return go;
		}
		var credits = Credits();
		// Taking 精品游戏鉴赏家 appends it and hides the zhichi button as well. A newly built credits
		// object then hides guanwan at start, because the name is already saved.
		UnityHost.Click(credits.transform.Find("guanwan").gameObject);
		Assert.EndsWith(",精品游戏鉴赏家", PlayerPrefs.GetString("CJManagerText"));
		Assert.False(credits.transform.Find("zhichi").gameObject.activeSelf);
		Assert.False(Credits().transform.Find("guanwan").gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheInGameBannerMarksItsAchievementAndTheListFadesItInOnceAndCloses()
	{
		Start();
		var banner = GameHost.Obj("banner", PanelRoot, false);
		// chengjiuId 2 sets cj2 to 1 when the banner starts. Opening the list raises it to 2,
		// which is what keeps the fade-in to a single showing.
		var get = banner.AddComponent<ChengjiuGet>();
		get.chengjiuId = 2;
		foreach (var n in new[] { "click", "top", "down" }) GameHost.Obj(n, banner.transform);
		get.click = banner.transform.Find("click"); get.top = banner.transform.Find("top"); get.down = banner.transform.Find("down");
		get.info = GameHost.Obj("Text", GameHost.Obj("box", banner.transform).transform).AddComponent<Text>();
		banner.SetActive(true);
		UnityHost.Step();
		// The banner text joins two rows with two spaces.
		Assert.Equal("文本 599  文本 602", get.info.text);
		Assert.Equal(1, PlayerPrefs.GetInt("cj2"));

		var list = PanelManager.GetInstance().LoadOther("Prefabs/public/CJPanel", GameHost.Find("Canvas_ui/Root").transform);
		// Only tile 2 shows its art, because only cj2 is set.
		Assert.True(list.transform.Find("root/2/art").gameObject.activeSelf);
		Assert.False(list.transform.Find("root/1/art").gameObject.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("cj2"));
		UnityHost.Click(list.transform.Find("close").gameObject);   // the view's Button call: ChengjiuPanel.HidePanel
		// Half a second lets HidePanel's close finish and destroy the list.
		UnityHost.Run(0.5f);
		Assert.True(list == null);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void WRTextSetsTheLastFlagWhenItsFourFlagsAreAllSet()
	{
		Start();
		var wr = GameHost.Obj("wr").AddComponent<WRText>();
		UnityHost.Step();
		// Flags 2 to 5 are the four that set flag 6 once all are set. With three of them set, 6 is
		// still false.
		foreach (int i in new[] { 2, 3, 4 }) wr.SetInfo(i);
		Assert.False(wr.GetInfo(6));
		wr.SetInfo(5);
		Assert.True(wr.GetInfo(5));
		Assert.True(wr.GetInfo(6));
		// The flags persist in MyData.txt under persistentDataPath, seven lines in all.
		Assert.Equal(7, File.ReadAllLines(Path.Combine(Application.persistentDataPath, "MyData.txt")).Length);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void ACollectibleIsAnnouncedOnceAndFillsTheCollectionBook()
	{
		Start();
		// The first find of clp2 opens CLPPanel with that item and saves it. A second find of the
		// same item opens nothing and leaves allclpItems unchanged.
		J31_DialogueTests.Step<GetZLPItem>("find", t => t.clpName = "clp2");
		UnityHost.Step();
		Assert.True(Shown("Canvas_talk/Root/CLPPanel/itemRoot/clp2"));
		Object.DestroyImmediate(GameHost.Find("Canvas_talk/Root/CLPPanel"));
		J31_DialogueTests.Step<GetZLPItem>("again", t => t.clpName = "clp2");
		UnityHost.Step();
		Assert.False(Shown("Canvas_talk/Root/CLPPanel"));
		Assert.Equal("clp2", PlayerPrefs.GetString("allclpItems"));

		GameHost.Load("office");
		UnityHost.Click("Canvas_ui/Root/office/chenliepingBtn");
		UnityHost.Step();
		var book = GameHost.Find("Canvas_ui/Root/chenLiePingPanel").transform;
		// The book puts clp2 directly under content and sizes content 1270 wide. next scrolls it
		// by 635, half of that width, within 0.6 s.
		Assert.Equal(book.Find("content"), book.Find("content/clp2").parent);
		Assert.Equal(1270, book.Find("content").GetComponent<RectTransform>().sizeDelta.x);
		UnityHost.Click(book.Find("next").gameObject);
		UnityHost.Run(0.6f);
		// Compared to one decimal place because the tween ends on a float.
		Assert.Equal(-635, book.Find("content").localPosition.x, 1);
		Assert.True(book.Find("last").gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void EndingsAreRecordedShownAndTheEndingTextLeadsHome()
	{
		Start();
		// endPanel shows only the item children whose names are saved ending keys, here 轮回, and
		// records those in Look_EndEventKey.
		J31_DialogueTests.Step<AddEndEventImage>("e1", t => t.eventName = "轮回");
		UnityHost.Step();
		var end = GameHost.Obj("endPanel", PanelRoot, false);
		var ep = end.AddComponent<endPanel>();
		ep.close = GameHost.Obj("close", end.transform).transform;
		ep.itemRoot = GameHost.Obj("items", end.transform).transform;
		GameHost.Obj("轮回", ep.itemRoot, false);
		GameHost.Obj("心动", ep.itemRoot, false);
		end.SetActive(true);
		UnityHost.Step();
		Assert.True(ep.itemRoot.Find("轮回").gameObject.activeSelf);
		Assert.False(ep.itemRoot.Find("心动").gameObject.activeSelf);
		Assert.Equal("轮回", PlayerPrefs.GetString("Look_EndEventKey"));

		// showAnimOverText opens a text panel with row 23 and sets the pass-over flag to 1. Its
		// passBtn leads to office within 10 s.
		J31_DialogueTests.Step<showAnimOverText>("over", t => t.infoID = 23);
		var text = GameHost.Find("Canvas_ui/Root/结局调文字");
		Assert.Equal("文本 23", text.transform.Find("content/Text").GetComponent<Text>().text);
		Assert.Equal(1, GameManager.GetInstance().GetIsPassOver());
		UnityHost.Click(text.transform.Find("content/passBtn").gameObject);
		UnityHost.RunUntil(() => UnityHost.ActiveScene == "office", 10);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void CollectibleTextsStoryPagesAndTheDeathCountScreen()
	{
		Start();
		var ui = GameHost.Find("Canvas_ui/Root").transform;
		// Builds a named view under the UI root with every child active except gotohome. It lets
		// set wire the component, then activates the view and steps once.
		GameObject View<T>(string name, System.Action<T, Transform> set, params string[] children) where T : Component
		{
			var go = GameHost.Obj(name, ui, false);
			foreach (var c in children) GameHost.Obj(c, go.transform, c != "gotohome");
			set(go.AddComponent<T>(), go.transform);
			go.SetActive(true);
			UnityHost.Step();
			return go;
		}
		var clp = View<clickCLP>("clp", (c, t) => { c.id = 25; c.click = t.Find("click"); }, "click");
		UnityHost.Click(clp.transform.Find("click").gameObject);
		Assert.Equal("文本 25", GameHost.Find("Canvas_ui/Root/陈列品调文字/content/Text").GetComponent<Text>().text);
		UnityHost.Click("Canvas_ui/Root/陈列品调文字/close");
		UnityHost.Step();
		Assert.False(Shown("Canvas_ui/Root/陈列品调文字"));
		var book = View<clickMFS>("mfs", (c, t) => c.click = t.Find("click"), "click");
		UnityHost.Click(book.transform.Find("click").gameObject);
		Assert.True(Shown("Canvas_ui/Root/魔法书"));

		// pageIndex 1 shows done and pageIndex 0 hides it.
		var page = View<showXiongShou>("page", (c, t) => c.pageIndex = 1, "done");
		Assert.True(page.transform.Find("done").gameObject.activeSelf);
		var none = View<showXiongShou>("none", (c, t) => c.pageIndex = 0, "done");
		Assert.False(none.transform.Find("done").gameObject.activeSelf);

		// The count screen does not show deadTimer as it is: a saved 5 reads 1005.
		PlayerPrefs.SetInt("deadTimer", 5);
		var count = View<showTip_over>("count", (c, t) => GameHost.Obj("Text", t).AddComponent<Text>(), "gotohome");
		Assert.Equal("1005", count.transform.Find("Text").GetComponent<Text>().text);
		// gotohome is made inactive, and the 4.1 s wait comes before it is clicked.
		UnityHost.Run(4.1f);
		UnityHost.Click(count.transform.Find("gotohome").gameObject);
		UnityHost.Step();
		// Going home sets cur_level to 122 and loads loading as the second scene after home.
		Assert.Equal(122, GameManager.cur_level);
		Assert.Equal("loading", UnityHost.LoadedScenes[1]);
		Assert.Empty(UnityHost.Errors);
	}
}
