using System;
using UnityEngine;
using Xunit;

/// <summary>Builds puzzle close-ups as a level's scene holds them (J16–J23): the store and the sound
/// manager the steps call, a close-up under Canvas_scene/PanelRoot, and what completion saves.</summary>
public static class Puzzles
{
	/// <summary>A fresh run at level 1, scene 1 with the SQLite store and the sound manager awake; online
	/// (the stand-in server) where the step calls GameManager, which asks the network on start.</summary>
	public static Transform Begin(bool online = false)
	{
		GameHost.Fresh(online: online);
		GameHost.Canvases();
		ad_SQL.GetInstance();
		GameHost.Obj("audioManager").AddComponent<audioManager>();
		return GameHost.Find("Canvas_scene/PanelRoot").transform;
	}

	/// <summary>The close-up (inactive until Open) with its step: completion saves index 1 and opens "door".</summary>
	public static T Step<T>(Transform close) where T : baseGuizi
	{
		var door = GameHost.Obj("door", close.parent, false);
		var step = close.gameObject.AddComponent<T>();
		step.CallOverMethodString = "1";
		step.完成后要打开的物体列表 = new[] { door };
		return step;
	}

	public static GameObject Kid(Transform parent, string name, float x = 0, float y = 0, bool active = true)
	{
		var go = GameHost.Obj(name, parent, active);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>Shows the close-up: Awake and OnEnable run, then the first frame runs Start.</summary>
	public static void Open(Component step)
	{
		step.gameObject.SetActive(true);
		UnityHost.Step();
	}

	public static void Click(Transform tr, float wait = 0.05f)
	{
		UnityHost.Click(tr.gameObject);
		UnityHost.Run(wait);
	}

	/// <summary>The saved completion flag of step index (level 1, scene 1): 1 solved, -1 never saved.</summary>
	public static int Over(int index = 1) => SQLManager.GetInstance().GetOverGuiZi(1, 1, index);

	public static bool DoorOpen(Transform close) => close.parent.Find("door").gameObject.activeSelf;

	/// <summary>A step that can run only once index 9 of this scene is done (and it is not).</summary>
	public static void NeedsUndoneStep(baseGuizi step)
	{
		step.isCheck = true;
		step.checkStringList = new[] { "9" };
	}

	public static void NoErrors()
	{
		Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));
	}
}

/// <summary>J16: klotski (huarongRoad, huarong_item) on the 5-wide, 20-cell board.</summary>
public class J16_KlotskiTests
{
	static huarongRoad Board(Transform root, params int[][] blocks)
	{
		var close = GameHost.Obj("s1_huarong", root, false).transform;
		var step = Puzzles.Step<huarongRoad>(close);
		Puzzles.Kid(close, "reDataBtn");
		var dir = Puzzles.Kid(close, "dirRoot", active: false).transform;
		Puzzles.Kid(dir, "bg");
		step.dirBtnRoot = dir;
		step.dirBtn = new Transform[4];
		for (int i = 0; i < 4; i++) step.dirBtn[i] = Puzzles.Kid(dir, i.ToString()).transform;
		step.PointTrans = new Transform[20];
		for (int i = 0; i < 20; i++) step.PointTrans[i] = Puzzles.Kid(close, "p" + i, i % 5 * 100, -(i / 5) * 100).transform;
		step.allTrans = new Transform[blocks.Length];
		for (int b = 0; b < blocks.Length; b++)
		{
			int cell = blocks[b][0] - 1;
			var block = Puzzles.Kid(close, "b" + b, cell % 5 * 100, -(cell / 5) * 100);
			block.AddComponent<huarong_item>().seats = blocks[b];
			step.allTrans[b] = block.transform;
		}
		step.ansArr = new[] { 2, 3, 7, 8 };
		Puzzles.Open(step);
		return step;
	}

	[Fact]
	public void MovingTheBigBlockOntoItsGoalByTheArrowsSolvesTheBoard()
	{
		var root = Puzzles.Begin();
		var step = Board(root, new[] { 1, 2, 6, 7 });
		var big = step.allTrans[0];

		Puzzles.Click(big);
		// Right and down are free: the arrows show, the blocked ones hidden.
		Assert.True(step.dirBtnRoot.gameObject.activeSelf);
		Assert.Equal(new[] { false, true, false, true }, Array.ConvertAll(step.dirBtn, b => b.gameObject.activeSelf));
		Puzzles.Click(step.dirBtn[1], 0.3f);

		Assert.False(step.dirBtnRoot.gameObject.activeSelf);
		Assert.Equal(new Vector3(150, -50, 0), big.localPosition);
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(step.transform));
		Puzzles.NoErrors();
	}

	[Fact]
	public void BlockedMovesAWrongMoveTheResetAndARefusedStepLeaveItUnsolved()
	{
		var root = Puzzles.Begin();
		// A single block under the big one leaves it one way to go: it moves at once, no arrows.
		var step = Board(root, new[] { 1, 2, 6, 7 }, new[] { 11 }, new[] { 13 });
		var big = step.allTrans[0];
		var small = step.allTrans[2];

		// The small block at cell 12 can go four ways; up is a wrong move for the answer.
		Puzzles.Click(small);
		Assert.Equal(new[] { true, true, true, true }, Array.ConvertAll(step.dirBtn, b => b.gameObject.activeSelf));
		Puzzles.Click(step.dirBtn[2], 0.3f);
		Assert.Equal(new[] { 8 }, small.GetComponent<huarong_item>().seats);
		// Now cell 7 is taken: the big block cannot go right and stays put.
		Puzzles.Click(big, 0.3f);
		Assert.Equal(new[] { 1, 2, 6, 7 }, big.GetComponent<huarong_item>().seats);
		Assert.Equal(-1, Puzzles.Over());

		// The reset puts every block back where it started.
		Puzzles.Click(step.transform.Find("reDataBtn"));
		Assert.Equal(new[] { 13 }, small.GetComponent<huarong_item>().seats);
		Assert.Equal(new Vector3(200, -200, 0), small.localPosition);

		// The step may not run yet: reaching the goal saves nothing.
		Puzzles.NeedsUndoneStep(step);
		Puzzles.Click(big, 0.3f);
		Assert.Equal(new[] { 2, 3, 7, 8 }, big.GetComponent<huarong_item>().seats);
		Assert.Equal(-1, Puzzles.Over());
		Assert.False(Puzzles.DoorOpen(step.transform));
		Puzzles.NoErrors();
	}
}
