/*
 * Tests dialogue and choices against the text tables. Each test starts a fresh online host, builds
 * the canvases, then creates the Data object with its readers and steps once, so the tables are
 * loaded before any talk or choice is shown. Talk and choice panels are found by path under
 * Canvas_talk/Root and are expected to be destroyed when they close. Their text is read from Text
 * components by child path. The last test builds scenes from Level's text layouts and checks that
 * closing panels hands the scene back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J31 dialogue (talkAction, GameManager.showTalk, readMessagePanel, talk, readText) and J32 choices
/// (seleAction, readSeleInfoPanel).</summary>
public class J31_DialogueTests
{
	/// <summary>What the first scene leaves running: the sound manager and the text readers, which read
	/// Resources/Data once.</summary>
	internal static void Tables()
	{
		var data = GameHost.Obj("Data");
		data.AddComponent<addMusicManager>();
		data.AddComponent<otherInfo>();
		data.AddComponent<talkInfos>();
		data.AddComponent<seleInfos>();
		data.AddComponent<GameTIshi>();
		// One step lets the readers start before any talk or choice ID is looked up.
		UnityHost.Step();
	}

	/// <summary>A close-up step built inactive under the scene panel root, woken once its fields are set.</summary>
	internal static T Step<T>(string name, System.Action<T> set, params string[] children) where T : Component
	{
		var go = GameHost.Obj(name, GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		// The named children exist before T is added, so they are already there when it wakes.
		foreach (var c in children) GameHost.Obj(c, go.transform);
		var t = go.AddComponent<T>();
		set(t);
		go.SetActive(true);
		return t;
	}

	/// <summary>
	/// Reads the Text at a child path of the panel; a missing path makes Find return null, and
	/// GetComponent then throws.
	/// </summary>
	static string Txt(GameObject panel, string path) => panel.transform.Find(path).GetComponent<Text>().text;

	[Fact]
	public void ClickingATalkSpotTypesEachLineAndOpensItsObjectWhenTheTalkEnds()
	{
		GameHost.Fresh(online: true);
		GameHost.Canvases();
		Tables();
		var door = GameHost.Obj("door", GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		var spot = Step<talkAction>("spot", t => { t.talkID = 1; t.完成后要打开的物体列表 = new[] { door }; }, "click");
		UnityHost.Click(spot.transform.Find("click").gameObject);
		// Waits up to 5 s for the next button before reading the line.
		UnityHost.RunUntil(() => GameHost.Find("Canvas_talk/Root/talkPanel/next") != null, 5);
		var panel = GameHost.Find("Canvas_talk/Root/talkPanel");
		Assert.Equal("对话 1-1", Txt(panel, "info/Text"));
		Assert.Equal("文本 101", Txt(panel, "info/pbj"));
		UnityHost.Click("Canvas_talk/Root/talkPanel/next");
		// The door stays hidden after the first line; it opens only after the last line is passed
		// and a step has run.
		Assert.False(door.activeSelf);
		UnityHost.RunUntil(() => GameHost.Find("Canvas_talk/Root/talkPanel/next") != null, 5);
		Assert.Equal("对话 1-2", Txt(panel, "info/Text"));
		Assert.Equal("文本 102", Txt(panel, "info/pbj"));
		UnityHost.Click("Canvas_talk/Root/talkPanel/next");
		UnityHost.Step();
		Assert.True(door.activeSelf);
		// The talk panel is destroyed on close, so its path no longer resolves.
		Assert.Null(GameHost.Find("Canvas_talk/Root/talkPanel"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void PassEndsTheTalkWithItsCallbackAndTheLanguagePicksTheRows()
	{
		GameHost.Fresh(online: true);
		// The language is set before Tables runs, so the readers pick that language's rows, seen
		// here as "talk 2-1".
		Application.systemLanguage = SystemLanguage.French;
		GameHost.Canvases();
		Tables();
		bool over = false;
		GameManager.GetInstance().showTalk(2, () => over = true);
		UnityHost.RunUntil(() => GameHost.Find("Canvas_talk/Root/talkPanel/next") != null, 5);
		Assert.Equal("talk 2-1", Txt(GameHost.Find("Canvas_talk/Root/talkPanel"), "info/Text"));
		// pass ends the talk without stepping through the remaining lines and still runs the
		// callback.
		UnityHost.Click("Canvas_talk/Root/talkPanel/pass");
		UnityHost.Step();
		Assert.True(over);
		Assert.Null(GameHost.Find("Canvas_talk/Root/talkPanel"));
		// A one-line talk, whose rows have no info1, is loaded too.
		GameManager.GetInstance().showTalk(4);
		UnityHost.RunUntil(() => GameHost.Find("Canvas_talk/Root/talkPanel/next") != null, 5);
		Assert.Equal("talk 4-1", Txt(GameHost.Find("Canvas_talk/Root/talkPanel"), "info/Text"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void InSceneBubblesAlternateSpeakersAndReadTextOpensWhenTyped()
	{
		GameHost.Fresh(online: true);
		GameHost.Canvases();
		Tables();
		var done = GameHost.Obj("done", GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		var bubble = GameHost.Obj("bubble", GameHost.Find("Canvas_scene/PanelRoot").transform, false).AddComponent<talk>();
		foreach (var who in new[] { "me", "other2" })
			GameHost.Obj("Text", GameHost.Obj(who, bubble.transform).transform).AddComponent<Text>();
		bubble.talkID = 3; bubble.完成后要打开的物体列表 = new[] { done };
		bubble.gameObject.SetActive(true);
		UnityHost.Run(2);
		// Once started, the bubble has been moved under Canvas_talk/Root.
		Assert.Equal("Canvas_talk/Root/bubble", UnityHost.PathOf(bubble.gameObject));
		Assert.Equal("对话 3-1", bubble.transform.Find("me/Text").GetComponent<Text>().text);
		UnityHost.Click(bubble.gameObject);
		UnityHost.Run(1);
		// A click hides me and puts the next line in other2's Text.
		Assert.False(bubble.transform.Find("me").gameObject.activeSelf);
		Assert.Equal("对话 3-2", bubble.transform.Find("other2/Text").GetComponent<Text>().text);
		UnityHost.Click(bubble.gameObject);
		UnityHost.Run(1);
		Assert.True(done.activeSelf);

		var shown = GameHost.Obj("shown", GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		var line = GameHost.Obj("line", GameHost.Find("Canvas_scene/PanelRoot").transform, false);
		line.AddComponent<Text>();
		var rt = line.AddComponent<readText>();
		rt.TextID_ByOther = 24; rt.speed = 0.1f; rt.完成后要打开的物体列表 = new[] { shown };
		line.SetActive(true);
		// With speed 0.1, the line is still being typed after 0.2 s, so shown stays hidden; by 1.2
		// s the whole line is in and shown opens.
		UnityHost.Run(0.2f);
		Assert.False(shown.activeSelf);
		UnityHost.Run(1);
		Assert.Equal("文本 24", line.GetComponent<Text>().text);
		Assert.True(shown.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void AChoiceOpensTheChosenObjectAndRecordsItsValueKey()
	{
		GameHost.Fresh(online: true);
		GameHost.Canvases();
		Tables();
		var root = GameHost.Find("Canvas_scene/PanelRoot").transform;
		var a = GameHost.Obj("a", root, false);
		var b = GameHost.Obj("b", root, false);
		// seleNumb 2 keeps the panel to two buttons, so btn3 is hidden. seleB_int 7 names the key
		// valueKey7, which choosing B sets to 1.
		Step<seleAction>("question", s => { s.SeleID = 1; s.seleNumb = 2; s.seleA = a; s.seleB = b; s.seleB_int = 7; });
		var panel = GameHost.Find("Canvas_talk/Root/selePanel");
		Assert.Equal("选项 1B", Txt(panel, "btn2/Text"));
		Assert.False(panel.transform.Find("btn3").gameObject.activeSelf);
		UnityHost.Click("Canvas_talk/Root/selePanel/btn2");
		UnityHost.Step();
		Assert.True(b.activeSelf);
		Assert.False(a.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("valueKey7"));
		Assert.Null(GameHost.Find("Canvas_talk/Root/selePanel"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void StoryPanelsHandTheSceneBackWhenTheyClose()
	{
		Level.Start(2);
		// Closing the s7_guizi5 talk shows scene7's talk button again.
		var scene7 = Level.Build("- scene7\n  : scenePanel_common Cur_scene=7\n  - btn_10\n  + openGuiziRoot\n  + getItemRoot\n  + mask\n    : Image\n");
		var talk = Level.Build("- talk\n  : s7_guizi5_returnTalk\n");
		// Deactivating the talk object counts as closing it here.
		talk.SetActive(false);
		Assert.True(scene7.transform.Find("btn_10").gameObject.activeSelf);

		// The phone shows its request in the device language; its return goes back to the scene.
		Level.Scene1(Level.ScenePlan);
		var phone = Level.Build("- phone\n  : Event_phone\n  + return\n  + info\n    : Text\n", null, false);
		// The phone is built inactive and opened through gameSceneManager, which hides scene1
		// while the phone is up.
		gameSceneManager.instance.showPanel("phone");
		UnityHost.Step();
		Assert.StartsWith("我需要电脑里的一个文件", phone.transform.Find("info").GetComponent<Text>().text);
		Assert.False(Level.PanelRoot.Find("scene1").gameObject.activeSelf);
		UnityHost.Click(phone.transform.Find("return").gameObject);
		UnityHost.Step();
		// Unity's == reports a destroyed object as null, so this checks that return destroyed the
		// phone.
		Assert.True(phone == null);
		Assert.True(Level.PanelRoot.Find("scene1").gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}
}
