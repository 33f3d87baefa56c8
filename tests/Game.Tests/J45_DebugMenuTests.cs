/*
 * Tests that build the debug menus by hand under Canvas_ui/Root and click their buttons. They then
 * check, by name, that the expected panels were created on the same root. Each test starts fresh
 * with just the canvases.
 */
using UnityEngine;
using Xunit;

/// <summary>J45: the debug menu (dbugPanel, JSZ's debug buttons) opens its panels.</summary>
public class J45_DebugMenuTests
{
	[Fact]
	public void DebugButtonsOpenTheirPanelsOnTheUiRoot()
	{
		GameHost.Fresh();
		GameHost.Canvases();
		var root = GameHost.Find("Canvas_ui/Root").transform;
		// The menu is created inactive, and its children "1" and "2" exist before it is activated.
		// Button "1" opens DBug_load and button "2" opens DBug_getitem.
		var dbug = GameHost.Obj("dbug", root, false);
		GameHost.Obj("1", dbug.transform);
		GameHost.Obj("2", dbug.transform);
		dbug.AddComponent<dbugPanel>();
		dbug.SetActive(true);
		UnityHost.Step();
		UnityHost.Click("Canvas_ui/Root/dbug/1");
		UnityHost.Click("Canvas_ui/Root/dbug/2");
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/DBug_load"));
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/DBug_getitem"));
		GameHost.NoErrors();
	}

	[Fact]
	public void JszHidesItsDebugButtonsAndOpensNoListWithoutMoreGames()
	{
		GameHost.Fresh();
		GameHost.Canvases();
		var root = GameHost.Find("Canvas_ui/Root").transform;
		var go = GameHost.Obj("jsz", root, false);
		var jsz = go.AddComponent<JSZ>();
		jsz.btn1 = GameHost.Obj("b1", go.transform).transform;
		jsz.btn2 = GameHost.Obj("b2", go.transform).transform;
		jsz.btn3 = GameHost.Obj("b3", go.transform).transform;
		jsz.btn4 = GameHost.Obj("b4", go.transform).transform;
		go.SetActive(true);
		UnityHost.Step();
		// Button b3 opens the same load panel as the debug menu.
		UnityHost.Click("Canvas_ui/Root/jsz/b3");
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/DBug_load"));
		UnityHost.Click("Canvas_ui/Root/jsz/b1");   // the more-games list is not downloaded (offline)
		// With no list available, clicking b1 creates no panel.
		Assert.Null(GameHost.Find("Canvas_ui/Root/gameMoreGame(Clone)"));
		UnityHost.Click("Canvas_ui/Root/jsz/b2");
		// After b2 is clicked, btn1 is the only button still active.
		Assert.True(jsz.btn1.gameObject.activeSelf);
		Assert.False(jsz.btn2.gameObject.activeSelf || jsz.btn3.gameObject.activeSelf || jsz.btn4.gameObject.activeSelf);
		GameHost.NoErrors();
	}
}
