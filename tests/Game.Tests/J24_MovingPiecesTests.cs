using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;
using static MiniGameKit;

/// <summary>Builds the close-ups of the mini-game jobs (J24–J30) the way a level's scene holds them.</summary>
static class MiniGameKit
{
	/// <summary>A fresh run in a level with the save store open and the three canvases.</summary>
	public static Transform Start(int level = 2, int scene = 1)
	{
		GameHost.Fresh();
		GameManager.cur_level = level;
		GameManager.cur_scene = scene;
		Home();
		GameHost.Canvases();
		return GameHost.Find("Canvas_scene/PanelRoot").transform;
	}

	/// <summary>A fresh run that starts at home and enters the game scene of a level (inventory bar,
	/// gameSceneManager), as the level flow does.</summary>
	public static Transform StartInGameScene(int level = 2, int scene = 1)
	{
		GameHost.Fresh();
		GameHost.Load("home");
		UnityHost.Run(0.5f);
		GameManager.cur_level = level;
		GameManager.cur_scene = scene;
		GameHost.Load("gameScene");
		UnityHost.Run(0.5f);
		return GameHost.Find("Canvas_scene/PanelRoot").transform;
	}

	/// <summary>What the home scene leaves alive for the level: the save store and the sound.</summary>
	static void Home()
	{
		ad_SQL.GetInstance();
		var music = new GameObject("music");
		music.AddComponent<addMusicManager>();
		Object.DontDestroyOnLoad(music);
		UnityHost.Step();
	}

	public static GameObject Obj(string name, Transform parent, bool active = true, bool image = false)
	{
		var go = GameHost.Obj(name, parent, active);
		if (image) go.AddComponent<Image>();
		return go;
	}

	/// <summary>Adds the game's component to an inactive close-up with its inspector values, then opens the close-up and runs a frame.</summary>
	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		bool wasActive = go.activeSelf;
		if (wasActive) go.SetActive(false);
		var c = go.AddComponent<T>();
		set?.Invoke(c);
		go.SetActive(true);
		UnityHost.Step();
		return c;
	}

	/// <summary>A button wired in the inspector to a method of the close-up.</summary>
	public static GameObject Button(string name, Transform parent, Action onClick)
	{
		var go = Obj(name, parent, true, true);
		go.AddComponent<Button>().onClick.AddListener(() => onClick());
		return go;
	}

	/// <summary>Gives an item to the bag and selects it, as a tap on its slot does.</summary>
	public static void Select(string item)
	{
		if (!uiManager.instance.itemListName.Contains(item)) gameSceneManager.instance.getItem(item);
		var slot = Bag().FirstOrDefault(t => t.name == item) ?? throw new InvalidOperationException("no slot " + item);
		uiManager.instance.selectItem(slot);
	}

	public static Transform[] Bag() =>
		uiManager.instance.transform.GetComponentsInChildren<Transform>(true).Where(t => t.Find("daoju") != null).ToArray();

	public static bool InBag(string item) => uiManager.instance.itemListName.Contains(item);

	public static int Flag(int level, int scene, int index) => SQLManager.GetInstance().GetOverGuiZi(level, scene, index);

	/// <summary>No exception in the game's callbacks, but for the failed requests of an offline run.</summary>
	public static void NoErrors() => Assert.DoesNotContain(UnityHost.Errors, e => !(e is System.Net.WebException));
}

/// <summary>J24: moving pieces (g13_moveItem, g14_moveBall, g14_moveCube, g17_move, g5_game_qiu, g10_zhuanpan,
/// g7_huakuai with g7_trigger, g8_move with g8_trigger).</summary>
public class J24_MovingPiecesTests
{
	[Fact]
	public void TappingAFilledHolderMovesItsBallToTheFreeOneAndTheRightOrderOpens()
	{
		var root = Start(level: 14, scene: 2);
		var box = Obj("balls", root, false);
		var holders = new[] { "h0", "h1", "h2" }.Select(n => Obj(n, box.transform, true, true).transform).ToArray();
		Obj("red", holders[0], true, true); Obj("blue", holders[1], true, true);
		var door = Obj("door", root, false);
		Add<g14_moveBall>(box, c =>
		{
			c.btns = holders; c.answer = new[] { "none", "blue", "red" };
			c.CallOverMethodString = "5"; c.完成后要打开的物体列表 = new[] { door };
		});
		UnityHost.Click(holders[2].gameObject);      // an empty holder has nothing to move
		UnityHost.Run(0.6f);
		Assert.Equal(0, holders[2].childCount);
		UnityHost.Click(holders[0].gameObject);
		Assert.False(door.activeSelf);               // the check waits for the ball to arrive
		UnityHost.Run(0.6f);
		Assert.Equal("red", holders[2].GetChild(0).name);
		Assert.Equal(Vector3.zero, holders[2].GetChild(0).localPosition);
		Assert.True(door.activeSelf);
		Assert.Equal(1, Flag(14, 2, 5));
		NoErrors();
	}

	[Fact]
	public void HeldArrowSlidesTheChosenBlockAndFourContactsAtOnceSolveTheSlider()
	{
		var root = Start(level: 7, scene: 3);
		var box = Obj("huakuai", root, false);
		var blocks = new[] { "1", "3" }.Select(n => Obj(n, box.transform, true, true).transform).ToArray();
		foreach (var b in blocks) Obj("sele", b, false);
		var left = Obj("left", box.transform, false, true); var right = Obj("right", box.transform, false, true);
		var pan = Obj("pan", box.transform, true, true);
		var contacts = Obj("contacts", box.transform);
		var triggers = Enumerable.Range(1, 4).Select(i => Obj("t" + i, contacts.transform).AddComponent<g7_trigger>()).ToArray();
		var door = Obj("door", root, false);
		Add<g7_huakuai>(box, c =>
		{
			c.items = blocks; c.left = left.transform; c.right = right.transform; c.zhuanPan = pan.transform;
			c.完成后要打开的物体列表 = new[] { door };
		});
		UnityHost.Click(blocks[0].gameObject);
		Assert.True(right.activeSelf && blocks[0].GetChild(0).gameObject.activeSelf);
		UnityHost.Press(right); UnityHost.Run(0.5f); UnityHost.Release(right);
		Assert.InRange(blocks[0].localPosition.x, 45f, 55f);    // block "1" slides sideways
		UnityHost.Click(blocks[1].gameObject);
		UnityHost.Press(left); UnityHost.Run(0.5f); UnityHost.Release(left);
		Assert.InRange(blocks[1].localPosition.y, -55f, -45f);  // the others slide up and down
		UnityHost.Click(pan);
		UnityHost.Run(1.1f);
		Assert.Equal(270f, pan.transform.localEulerAngles.z, 1);

		var hit = new Collision2D();
		for (int i = 0; i < 3; i++) triggers[i].SendMessage("OnCollisionEnter2D", hit);
		triggers[2].SendMessage("OnCollisionExit2D", hit);
		triggers[3].SendMessage("OnCollisionEnter2D", hit);
		Assert.False(door.activeSelf);                          // three contacts at once
		triggers[2].SendMessage("OnCollisionEnter2D", hit);
		Assert.True(door.activeSelf);
		NoErrors();
	}

	[Fact]
	public void BallRowsOpenOnlyInOrderAndOnlyOnceTheStepMayRun()
	{
		var root = Start(level: 5, scene: 4);
		var box = Obj("qiu", root, false);
		var pos = Obj("pos", box.transform);
		for (int i = 1; i <= 7; i++) Obj(i.ToString(), pos.transform).transform.localPosition = new Vector3(i * 10, 0, 0);
		var btn = Obj("btn", box.transform);
		foreach (var n in new[] { "1", "2", "3" }) Obj(n, btn.transform, true, true);
		var balls = Obj("balls", box.transform);
		Transform Ball(string n) => Obj(n, balls.transform, true, true).transform;
		var left = new[] { "4", "1", "2", "3" }.Select(Ball).ToArray();
		var right = new[] { Ball("7") };
		var door = Obj("door", root, false);
		Add<g5_game_qiu>(box, c =>
		{
			c.zuoTrRoot = left; c.youTrRoot = right; c.完成后要打开的物体列表 = new[] { door };
			c.isCheck = true; c.checkStringList = new[] { "9" };
		});
		Assert.Equal(new Vector3(10, 0, 0), left[0].localPosition);   // balls stand on their slots
		UnityHost.Click(btn.transform.Find("1").gameObject);          // the left row turns: 1 2 3 4
		UnityHost.Run(0.3f);
		Assert.Equal(new Vector3(40, 0, 0), left[0].localPosition);
		Assert.False(door.activeSelf);                                // solved, but step 9 is not done yet
		SQLManager.GetInstance().SaveOverGuiZi(5, 4, 9, 1);
		UnityHost.Click(btn.transform.Find("2").gameObject);          // swap the facing balls and back
		UnityHost.Click(btn.transform.Find("2").gameObject);
		Assert.True(door.activeSelf);
		NoErrors();
	}
}
