/*
 * Exercises the tip toasts and the localised text lookups. GameHost and J31_DialogueTests build
 * the scene, UnityHost.Run moves time forward, and each check reads a Text component back by its
 * hierarchy path. Every test calls Fresh and Canvases so the Canvas_ui/Root tree exists, then
 * loads the tables before anything reads a row. The expected strings depend on
 * Application.systemLanguage: the default rows, the English-style rows for Italian or German, and
 * the Japanese rows for Japanese. Each test ends by checking that UnityHost.Errors is empty, so a
 * logged error fails it even when every assertion passed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J33 tips and toasts (showTip, showTipPanel, showTipPanel_new, GameTIshi, GameManager.showTip/showSelep)
/// and J34 localised texts (otherInfo and the texts that read it).</summary>
public class J33_TipsAndTextsTests
{
	/// <summary>
	/// Reads the toast text of a panel under the UI root. It dereferences the found object, so the
	/// tests check that a panel is gone with GameHost.Find directly, not through Tip.
	/// </summary>
	static string Tip(string panel) => GameHost.Find("Canvas_ui/Root/" + panel + "/info/Text").GetComponent<Text>().text;

	[Fact]
	public void ATipStepShowsItsToastThenOpensAndTheToastGoesAway()
	{
		GameHost.Fresh(online: true);
		GameHost.Canvases();
		J31_DialogueTests.Tables();
		var next = GameHost.Obj("next", GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		// The step uses tipID 22 and showTime 1. The toast shows at once, but next stays inactive
		// until that second passes; the checks at 0.9 s and 1.1 s bracket that moment.
		J31_DialogueTests.Step<showTip>("hint", t => { t.tipID = 22; t.showTime = 1; t.完成后要打开的物体列表 = new[] { next }; });
		Assert.Equal("提示 22", Tip("tipPanel"));
		UnityHost.Run(0.9f);
		Assert.False(next.activeSelf);
		UnityHost.Run(0.2f);
		Assert.True(next.activeSelf);
		// A further 1.5 s, 2.6 s after the step in all, lets the toast finish and destroy
		// tipPanel.
		UnityHost.Run(1.5f);
		Assert.Null(GameHost.Find("Canvas_ui/Root/tipPanel"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void BothShowTipOverloadsWorkWhileTheOtherPanelIsOpen()
	{
		GameHost.Fresh(online: true);
		Application.systemLanguage = SystemLanguage.Italian;
		GameHost.Canvases();
		J31_DialogueTests.Tables();
		// The plain overload fills tipPanel and the timed overload with a callback fills
		// tipPanel_new, so calling one while the other is up leaves both panels in place.
		GameManager.GetInstance().showTip(22);
		int over = 0;
		GameManager.GetInstance().showTip(8, 1f, () => over++);
		Assert.Equal("tip 8", Tip("tipPanel_new"));
		GameManager.GetInstance().showTip(1);
		Assert.Equal("tip 1", Tip("tipPanel"));
		// 2.2 s covers the one-second timed tip and its fade, so the callback has run exactly once
		// and tipPanel_new is gone.
		UnityHost.Run(2.2f);
		Assert.Equal(1, over);
		Assert.Null(GameHost.Find("Canvas_ui/Root/tipPanel_new"));

		// The sleep overlay comes first; its tip follows after the given time.
		GameManager.GetInstance().showSelep(22, 1f);
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/sleepPanel"));
		UnityHost.Run(1.1f);
		Assert.Equal("tip 22", Tip("tipPanel"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void ATimedTipAskedForWhileTheLastOneFadesOutStaysUpUntilItsOwnEnd()
	{
		GameHost.Fresh(online: true);
		GameHost.Canvases();
		J31_DialogueTests.Tables();
		int first = 0, second = 0;
		// The first timed tip ends at 1 s and is already fading at 1.2 s when the second one is
		// asked for.
		GameManager.GetInstance().showTip(8, 1f, () => first++);
		UnityHost.Run(1.2f);
		GameManager.GetInstance().showTip(22, 1f, () => second++);
		UnityHost.Run(0.8f);
		Assert.Equal("提示 22", Tip("tipPanel_new"));
		// Full alpha shows that the fade begun by the first tip did not carry over to the second.
		Assert.Equal(1f, GameHost.Find("Canvas_ui/Root/tipPanel_new/info").GetComponent<Image>().color.a);
		Assert.Equal((1, 0), (first, second));
		// By this point the second tip's own second and its fade are over, so its callback has run
		// once and the panel is removed.
		UnityHost.Run(2f);
		Assert.Equal((1, 1), (first, second));
		Assert.Null(GameHost.Find("Canvas_ui/Root/tipPanel_new"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void SceneTextsReadOtherInfoInTheDeviceLanguage()
	{
		GameHost.Fresh();
		Application.systemLanguage = SystemLanguage.Japanese;
		GameHost.Canvases();
		J31_DialogueTests.Tables();
		var ui = GameHost.Find("Canvas_ui/Root").transform;
		var a = GameHost.Obj("a", ui, false); a.AddComponent<Text>(); a.AddComponent<show_Text>().id = 24;
		var b = GameHost.Obj("Text_线索", ui, false); b.AddComponent<Text>(); b.AddComponent<showInfoText>().infoID = 5;
		var c = GameHost.Obj("c", ui, false); c.AddComponent<Text>(); c.AddComponent<TextShow>().textID = 336;
		// The components are added while their objects are inactive and then activated together,
		// so their ids are set before their start-up code reads them.
		foreach (var go in new[] { a, b, c }) go.SetActive(true);
		UnityHost.Step();
		Assert.Equal("テキスト 24", a.GetComponent<Text>().text);
		// infoID 5 reads row 39, so that component does not use its id as the row number.
		Assert.Equal("テキスト 39", b.GetComponent<Text>().text);
		Assert.Equal("テキスト 336", c.GetComponent<Text>().text);
		// An unknown id gives an empty string instead of throwing.
		Assert.Equal("", otherInfo.getInfo(9999));
		// A language change after start-up affects later lookups. German reads the English-style
		// rows.
		Application.systemLanguage = SystemLanguage.German;
		Assert.Equal("text 24", otherInfo.getInfo(24));
		Assert.Equal("tip 22", GameTIshi.getInfo(22));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheAboutPagesTurnThroughTextsSixToTen()
	{
		GameHost.Fresh();
		GameHost.Canvases();
		J31_DialogueTests.Tables();
		var js = GameHost.Obj("JSPanel", GameHost.Find("Canvas_ui/Root").transform, false);
		var root = GameHost.Obj("root", js.transform);
		foreach (var n in new[] { "last", "next", "close" }) GameHost.Obj(n, root.transform);
		// The children exist before JSPanel is added, so it finds last, next, close, biaoti and
		// neirong under root when the object is activated.
		foreach (var n in new[] { "biaoti", "neirong" }) GameHost.Obj(n, root.transform).AddComponent<Text>();
		js.AddComponent<JSPanel>();
		js.SetActive(true);
		string page() => root.transform.Find("neirong").GetComponent<Text>().text;
		Assert.Equal("文本 11", root.transform.Find("biaoti").GetComponent<Text>().text);
		Assert.Equal("文本 6", page());
		Assert.False(root.transform.Find("last").gameObject.activeSelf);
		// Four clicks move from page 6 to page 10, where next is hidden.
		for (int i = 0; i < 4; i++) UnityHost.Click(root.transform.Find("next").gameObject);
		Assert.Equal("文本 10", page());
		Assert.False(root.transform.Find("next").gameObject.activeSelf);
		UnityHost.Click(root.transform.Find("last").gameObject);
		Assert.Equal("文本 9", page());
		Assert.True(root.transform.Find("next").gameObject.activeSelf);
		UnityHost.Click(root.transform.Find("close").gameObject);
		// Half a second lets the close finish and destroy the panel.
		UnityHost.Run(0.5f);
		Assert.Null(GameHost.Find("Canvas_ui/Root/JSPanel"));
		Assert.Empty(UnityHost.Errors);
	}
}
