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
		GameHost.NoErrors();
	}

	[Fact]
	public void HeldArrowSlidesTheChosenBlockAndFourContactsAtOnceSolveTheSlider()
	{
		var root = Start(level: 7, scene: 3);
		var box = Obj("huakuai", root, false);
		var blocks = new[] { "1", "3" }.Select(n => Obj(n, box.transform, true, true).transform).ToArray();
		foreach (var b in blocks) { Obj("sele", b, false); b.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 20); }
		blocks[1].localPosition = new Vector3(200, 0);
		var left = Obj("left", box.transform, false, true); var right = Obj("right", box.transform, false, true);
		var pan = Obj("pan", box.transform, true, true);
		var contacts = Obj("contacts", box.transform);
		// Block "1" meets t1 and t2 when it has slid 50 to the right, block "3" meets t3 and t4 50 further down.
		var at = new[] { new Vector3(50, 15), new Vector3(50, -15), new Vector3(185, -50), new Vector3(215, -50) };
		for (int i = 0; i < 4; i++)
		{
			var t = Obj("t" + i, contacts.transform);
			t.transform.localPosition = at[i];
			t.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
			t.AddComponent<g7_trigger>();
		}
		var door = Obj("door", root, false);
		Add<g7_huakuai>(box, c =>
		{
			c.items = blocks; c.left = left.transform; c.right = right.transform; c.zhuanPan = pan.transform;
			c.完成后要打开的物体列表 = new[] { door };
		});
		void Hold(GameObject arrow) { UnityHost.Press(arrow); UnityHost.Run(0.5f); UnityHost.Release(arrow); UnityHost.Step(); }
		UnityHost.Click(blocks[0].gameObject);
		Assert.True(right.activeSelf && blocks[0].GetChild(0).gameObject.activeSelf);
		Hold(right);
		Assert.InRange(blocks[0].localPosition.x, 45f, 55f);    // block "1" slides sideways
		Hold(left); Hold(right);                                // out of its two contacts and back in
		Assert.False(door.activeSelf);
		UnityHost.Click(pan);
		UnityHost.Run(1.1f);
		Assert.Equal(270f, pan.transform.localEulerAngles.z, 1);
		UnityHost.Click(blocks[1].gameObject);
		Hold(left);
		Assert.InRange(blocks[1].localPosition.y, -55f, -45f);  // the others slide up and down
		Assert.True(door.activeSelf);                           // four contacts at once
		GameHost.NoErrors();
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
		GameHost.NoErrors();
	}

	[Fact]
	public void TheTrayTakesAnItemOntoTheSlotFacingItsRowAndDropsItOnlyOnAFreeRow()
	{
		var root = Start(level: 13, scene: 1);
		var box = Obj("moveItem", root, false);
		var tray = Obj("huapan", box.transform, true, true).transform;
		var items = Obj("items", box.transform).transform;
		var it = new[] { "a", "b", "c" }.Select(n => Obj(n, items, true, true).transform).ToArray();   // rows 4, 2, 1
		var door = Obj("door", root, false);
		Add<g13_moveItem>(box, c =>
		{
			c.huapan = tray; c.items = items; c.huapanPos = new[] { 0f, -100f, -200f };
			c.answer = new[] { 3, 0, 1 }; c.完成后要打开的物体列表 = new[] { door };
		});
		void Tap(Transform t) { UnityHost.Click(t.gameObject); UnityHost.Run(0.6f); }
		Tap(it[0]); Tap(it[1]);                      // tray over rows 2-4: a to its last slot, b to its first
		Tap(tray);                                   // the tray moves up a row
		Assert.Equal(-100f, tray.localPosition.y);
		Tap(it[1]);                                  // b faces row 1, which c holds
		Assert.Equal(tray, it[1].parent);
		Tap(it[0]);                                  // a drops to row 3
		Assert.Equal(items, it[0].parent);
		Tap(tray);
		Assert.False(door.activeSelf);
		Tap(it[1]);                                  // b drops to row 0
		Assert.Equal(items, it[1].parent);
		Assert.True(door.activeSelf);
		Tap(tray);                                   // at row 0 the tray turns back
		Assert.Equal(-100f, tray.localPosition.y);
		GameHost.NoErrors();
	}

	[Fact]
	public void TheTurningPanTurnsThePieceOnItAndOnlyUprightPiecesInTheirHoldersSolveTheCube()
	{
		var root = Start(level: 14, scene: 3);
		var box = Obj("cube", root, false);
		var btns = Obj("btns", box.transform).transform;
		var pan = Obj("pan", box.transform, true, true);
		var holders = new[] { "1", "2", "3", "4", "5", "6", "8", "9" }.ToDictionary(n => n[0], n => Obj(n, btns, true, true).transform);
		foreach (var n in new[] { '1', '2', '3', '4' }) Obj("sele", Obj(n.ToString(), holders[n], true, true).transform, false);
		var shows = Enumerable.Range(0, 4).Select(i => { var s = Obj("s" + i, box.transform).transform; Obj("green", s, false); Obj("red", s); return s; }).ToArray();
		var door = Obj("door", root, false);
		Add<g14_moveCube>(box, c => { c.btns = btns; c.pan = pan.transform; c.shows = shows; c.完成后要打开的物体列表 = new[] { door }; });
		string Piece(char h) => holders[h].childCount == 0 ? "-" : holders[h].GetChild(0).name + "@" + Mathf.RoundToInt(holders[h].GetChild(0).localEulerAngles.z);
		void Play(string moves)
		{
			foreach (var m in moves.Split(' '))
			{
				if (m == "p") UnityHost.Click(pan);
				else { UnityHost.Click(holders[m[0]].gameObject); UnityHost.Click(holders[m[1]].gameObject); }
				UnityHost.Run(0.6f);
			}
		}
		Assert.Equal("4@270 3@270", Piece('3') + " " + Piece('4'));  // the board opens with 3 and 4 crossed and turned
		Assert.False(door.activeSelf);                               // it is checked once dealt, not while dealing
		Assert.True(shows[0].Find("green").gameObject.activeSelf && shows[2].Find("red").gameObject.activeSelf);
		Play("45 34 23 12 56 45 34 23 p 69 56 45 34 42");           // 4 to 2 is no neighbour
		Assert.Equal("1@0 2@270", Piece('4') + " " + Piece('5'));
		Play("p");                                                   // the pan turns back and so does piece 3 on it
		Assert.Equal("3@0", Piece('8'));
		Assert.False(holders['9'].gameObject.activeSelf);
		Play("82 21 p 69 p 82 23 12 28 32 43 p 96 p 28 32 21 82 23 34 p 69 56 p 82 23 p 69 p");
		Assert.False(door.activeSelf);
		Play("82");
		Assert.Equal("1@0 2@0 3@0 4@0", string.Join(" ", "1234".Select(Piece)));
		Assert.True(door.activeSelf);
		Assert.True(shows.All(s => s.Find("green").gameObject.activeSelf));
		box.SetActive(false); box.SetActive(true);                 // opening it again deals the start anew
		Assert.Equal("4@270 3@270", Piece('3') + " " + Piece('4'));
		GameHost.NoErrors();
	}

	[Fact]
	public void APieceMovesToANeighbourOrAHolderNamedWithItsDigitAndTheEndsMustSwap()
	{
		var root = Start(level: 17, scene: 2);
		var box = Obj("move", root, false);
		var hs = new[] { "1", "2", "3", "4", "5", "24" }.ToDictionary(n => n, n => Obj(n, box.transform, true, true).transform);
		Obj("sele", Obj("1", hs["1"], true, true).transform, false);
		Obj("sele", Obj("2", hs["5"], true, true).transform, false);
		var door = Obj("door", root, false);
		Add<g17_move>(box, c => c.完成后要打开的物体列表 = new[] { door });
		void Move(string from, string to) { UnityHost.Click(hs[from].gameObject); UnityHost.Click(hs[to].gameObject); UnityHost.Run(0.6f); }
		Move("5", "3");                                   // two apart: refused
		Assert.Equal(1, hs["5"].childCount);
		Move("5", "4"); Move("4", "24");                  // "24" holds the digit of 4
		Move("24", "4");                                  // but leads back only to holder 2
		Assert.Equal(1, hs["24"].childCount);
		Move("1", "2"); Move("2", "3"); Move("3", "4"); Move("4", "5");
		Assert.False(door.activeSelf);
		Move("24", "2"); Move("2", "1");
		Assert.Equal("2 1", hs["1"].GetChild(0).name + " " + hs["5"].GetChild(0).name);
		Assert.True(door.activeSelf);
		GameHost.NoErrors();
	}

	[Fact]
	public void TheTwoDiscsShareTheirOverlapAndTwoMarkedPiecesLevelThereOpen()
	{
		var root = Start(level: 10, scene: 2);
		var box = Obj("zhuanpan", root, false);
		var discs = new[] { Obj("d0", box.transform, true, true).transform, Obj("d1", box.transform, true, true).transform };
		for (int i = 1; i <= 6; i++) Obj(i.ToString(), discs[0], true, true);
		for (int i = 3; i <= 6; i++) Obj(i.ToString(), discs[1], true, true);   // 1 and 2 lie in the overlap
		discs[0].Find("3").localEulerAngles = new Vector3(0, 0, -60);
		Obj("mark", discs[0].Find("3")); Obj("mark", discs[1].Find("3"));
		var btns = new[] { Obj("b0", box.transform, true, true).transform, Obj("b1", box.transform, true, true).transform };
		var door = Obj("door", root, false);
		Add<g10_zhuanpan>(box, c => { c.btns = btns; c.shows = discs; c.checkTR = Obj("check", box.transform).transform; c.完成后要打开的物体列表 = new[] { door }; });
		UnityHost.Click(btns[1].gameObject);
		UnityHost.Click(btns[1].gameObject);                 // the disc is still turning
		UnityHost.Run(0.6f);
		Assert.Equal(4, discs[0].childCount);                // the overlap went with the turning disc
		Assert.Equal(300f, discs[1].localEulerAngles.z, 1);  // one step of 60 degrees
		Assert.Equal("mark", discs[1].Find("2").GetChild(0).name);
		Assert.False(door.activeSelf);
		UnityHost.Click(btns[0].gameObject);
		UnityHost.Run(0.6f);
		Assert.Equal(6, discs[0].childCount);
		Assert.True(door.activeSelf);
		GameHost.NoErrors();
	}

	[Fact]
	public void ADraggedBlockFollowsThePointerFromWhereItWasHeldAndFreezesWhenDropped()
	{
		var root = Start(level: 8, scene: 1);
		new GameObject("Canvas").AddComponent<Canvas>();
		var box = Obj("blocks", root, false);
		var cube = Obj("cube", box.transform, true, true);
		var body = cube.AddComponent<Rigidbody2D>();
		cube.transform.localPosition = new Vector3(100, 50, 0);
		Add<g8_move>(box, c => c.cubes = new[] { cube.transform });
		UnityHost.Drag(cube, new Vector2(30, 0), 3);
		Assert.Equal(new Vector3(120, 50, 0), cube.transform.localPosition);    // held from the first drag step on
		Assert.Equal(RigidbodyConstraints2D.FreezeAll, body.constraints);
		UnityHost.Drag(cube, new Vector2(0, 40), 4);
		Assert.Equal(new Vector3(120, 80, 0), cube.transform.localPosition);
		GameHost.NoErrors();
	}
}
