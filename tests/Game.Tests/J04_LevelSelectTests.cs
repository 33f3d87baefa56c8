/*
 * Builds level-select panels by hand under the UI canvas and checks which levels they show, lock
 * and load. Marks gives each level button hidden Now, pass and sele children, so any mark that
 * shows was switched on by the panel. Shown requires both the button and the named mark to be
 * active. Unlocks are written through GameManager.UnlockLevel and PlayerPrefs before a panel is
 * activated, since the panels read them when shown. Clicks are then followed through the message
 * boxes, the shop wait and the scene loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J4: level select and unlock (seleLevelPanel, LevelPanel, LevelPanel1, messageBox).</summary>
public class J04_LevelSelectTests
{
	static GameObject Marks(string name, Transform parent, bool active = true)
	{
		var go = GameHost.Obj(name, parent, active);
		go.AddComponent<Image>();
		foreach (var m in new[] { "Now", "pass", "sele" }) GameHost.Obj(m, go.transform, false);
		return go;
	}

	/// <summary>The level select panel as a scene holds it: Content with levels 1..6, level 7 and homeBtn on the panel.</summary>
	static Transform SeleLevelPanel()
	{
		var panel = GameHost.Obj("seleLevelPanel", GameHost.Find("Canvas_ui/Root").transform, false);
		var content = GameHost.Obj("Content", panel.transform);
		for (int i = 1; i <= 6; i++) Marks(i + "", content.transform, false);
		Marks("7", panel.transform, false);
		GameHost.Obj("homeBtn", panel.transform);
		// Content is assigned before the panel is activated, and one Step lets the panel run its
		// setup before the marks are read.
		panel.AddComponent<seleLevelPanel>().Content = content.transform;
		panel.SetActive(true);
		UnityHost.Step();
		return panel.transform;
	}

	static bool Shown(Transform level, string mark) => level.gameObject.activeSelf && level.Find(mark).gameObject.activeSelf;

	[Fact]
	public void LevelSelectShowsPassedAndCurrentLevelsAndLoadsOnlyTheCurrentOne()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		GameManager.UnlockLevel(2);
		GameManager.UnlockLevel(3);
		var panel = SeleLevelPanel();
		var content = panel.Find("Content");
		Assert.True(Shown(content.Find("1"), "pass") && Shown(content.Find("2"), "pass"));
		Assert.True(Shown(content.Find("3"), "Now") && !content.Find("3/pass").gameObject.activeSelf);
		Assert.False(content.Find("4").gameObject.activeSelf);
		// Level 7 shows as soon as level 2 is unlocked, but stays locked.
		Assert.True(Shown(panel.Find("7"), "Now"));

		// A passed level opens messageBox instead of loading, and locked level 7 opens
		// messageBoxPanel under the select panel, so only home is in the scene list.
		UnityHost.Click(content.Find("1").gameObject);
		UnityHost.Step();
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/messageBox"));
		UnityHost.Click(panel.Find("7").gameObject);
		Assert.NotNull(panel.Find("messageBoxPanel"));
		Assert.Equal(new[] { "home" }, UnityHost.LoadedScenes);

		UnityHost.Click(content.Find("3").gameObject);
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10));
		Assert.Equal(3, GameManager.GetInstance().GetCurLevel());
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void LevelSixScrollsIntoViewAndAPassedGameMarksItPassed()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		for (int i = 2; i <= 6; i++) GameManager.UnlockLevel(i);
		PlayerPrefs.SetInt("IsPassOver", 1);
		PlayerPrefs.SetInt("IsPassOver_7", 1);
		var panel = SeleLevelPanel();
		// After 1.1 s Content has scrolled to x −653, bringing level 6, the highest unlocked, into
		// view.
		UnityHost.Run(1.1f);
		Assert.Equal(-653f, panel.Find("Content").localPosition.x, 1);
		Assert.True(Shown(panel.Find("Content/6"), "pass"));
		Assert.True(Shown(panel.Find("7"), "pass"));
		// A level 7 that was unlocked by purchase loads.
		GameManager.UnlockLevel(7);
		PlayerPrefs.SetInt("IsPassOver_7", 0);
		// BuylevelUnlock runs after level 7 is unlocked and its passed flag cleared; only then
		// does clicking 7 load it.
		GameManager.GetInstance().BuylevelUnlock();
		UnityHost.Click(panel.Find("7").gameObject);
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10));
		Assert.Equal(7, GameManager.cur_level);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void SingleSlotPickerPlaysUnlockedLevelsAndOffersTheUnlockBoxForLockedOnes()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		GameManager.UnlockLevel(2);
		PlayerPrefs.SetInt("goldCount", 9);
		// LevelPanel1 is built inactive with the children it finds by name: play button 1, return,
		// tishi, ClearData/1, gold with add and Text, and one levelImg child per level up to
		// Max_level.
		var panel = GameHost.Obj("LevelPanel1", GameHost.Find("Canvas_ui/Root/homePanel").transform, false);
		var root = GameHost.Obj("root", panel.transform).transform;
		GameHost.Obj("1", root).AddComponent<Button>();
		GameHost.Obj("return", root);
		GameHost.Obj("tishi", root).AddComponent<Text>();
		GameHost.Obj("1", GameHost.Obj("ClearData", root).transform, false);
		var gold = GameHost.Obj("gold", root).transform;
		GameHost.Obj("add", gold);
		GameHost.Obj("Text", gold).AddComponent<Text>();
		var imgs = GameHost.Obj("levelImg", root).transform;
		for (int i = 1; i <= GameManager.Max_level; i++) GameHost.Obj(i + "", imgs);
		var lp = panel.AddComponent<LevelPanel1>();
		lp.unlock_btn = GameHost.Obj("unlock", root).AddComponent<Button>().transform;
		lp.next = GameHost.Obj("next", root).transform;
		lp.previous = GameHost.Obj("previous", root).transform;
		lp.levelImg = imgs;
		panel.SetActive(true);
		UnityHost.Step();
		Assert.Equal("9", gold.Find("Text").GetComponent<Text>().text);
		// Only image 2 is active because the picker opens on level 2, the highest unlocked, and
		// the unlock button stays hidden for an unlocked level.
		Assert.Equal(new[] { "2" }, Enumerable.Range(0, imgs.childCount).Select(imgs.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name));
		Assert.False(lp.unlock_btn.gameObject.activeSelf);
		Assert.True(root.Find("ClearData/1").gameObject.activeSelf);

		// Next moves to locked level 3, so the unlock button appears and the play button loads
		// nothing.
		UnityHost.Click(lp.next.gameObject);
		Assert.True(imgs.Find("3").gameObject.activeSelf);
		Assert.True(lp.unlock_btn.gameObject.activeSelf);
		UnityHost.Click(root.Find("1").gameObject);
		UnityHost.Step();
		Assert.Equal(new[] { "home" }, UnityHost.LoadedScenes);
		UnityHost.Click(lp.unlock_btn.gameObject);
		var box = GameHost.Find("Canvas_ui/Root/messageBoxPanel");
		Assert.NotNull(box);
		// While the unlock box is open, a second one is not opened.
		GameManager.GetInstance().showUnLockBox(3);
		// Counts the children named messageBoxPanel under the box's parent, to show that the
		// second showUnLockBox call added none.
		Assert.Single(Enumerable.Range(0, box.transform.parent.childCount).Where(i => box.transform.parent.GetChild(i).name == "messageBoxPanel"));
		// Going to the shop waits for a purchase; the box closes after its tween.
		UnityHost.Click(box.transform.Find("root/gotoShop").gameObject);
		UnityHost.Run(0.4f);
		Assert.Null(GameHost.Find("Canvas_ui/Root/messageBoxPanel"));
		// After gotoShop, the game's waitingPanel sits under Canvas_scene while it waits for the
		// purchase.
		Assert.Equal("Canvas_scene", GameManager.waitingPanel.transform.parent.name);

		// Two steps back from level 3 reach level 1, which is unlocked and so loads.
		UnityHost.Click(lp.previous.gameObject);
		UnityHost.Click(lp.previous.gameObject);
		Assert.True(imgs.Find("1").gameObject.activeSelf);
		UnityHost.Click(root.Find("1").gameObject);
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10));
		Assert.Equal(1, GameManager.cur_level);
		Assert.Empty(UnityHost.Errors);
	}
}
