/*
 * Tests the grid, wiring and timing puzzles g19_gride, g1_jiedianxian and g18_click through
 * MiniGameKit. Each test builds the objects a component expects, adds it with its fields set, and
 * taps through UnityHost. Grid builds the 5x5 board that two tests share, with cover buttons and
 * pictures indexed 0 to 24 row by row. The wiring test reads the board back as source>target
 * pairs, and the timing test waits on the moving mark's height.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiniGameKit;

/// <summary>J26: grids and wiring (g19_gride, g1_jiedianxian, g18_click).</summary>
public class J26_GridsTests
{
	/// <summary>A 5x5 grid: covered cells keep their cover; pictures under the others already show.</summary>
	static g19_gride Grid(Transform root, int[] covered, string[] pictures, out GameObject door)
	{
		var box = Obj("grid", root, false);
		// A cell's button is active only while the cell is covered and its picture only while it
		// is not, so each cell shows exactly one of the two.
		var btns = Enumerable.Range(0, 25).Select(i => Obj("b" + i, box.transform, covered.Contains(i), true).transform).ToArray();
		var shows = Enumerable.Range(0, 25).Select(i => Obj(pictures[i], box.transform, !covered.Contains(i), true).transform).ToArray();
		var text = Obj("count", box.transform).AddComponent<Text>();
		// An out parameter cannot be used inside the lambda below, so the door is also kept in the
		// local d.
		var d = door = Obj("door", root, false);
		return Add<g19_gride>(box, c => { c.allBtns = btns; c.allShows = shows; c.CountText = text; c.完成后要打开的物体列表 = new[] { d }; });
	}

	[Fact]
	public void UncoveringACellNextToAnOpenOneAlsoUncoversItsLikePicturesAndOpens()
	{
		var root = Start(level: 19, scene: 1);
		var pics = Enumerable.Range(0, 25).Select(i => i == 23 || i == 24 ? "star" : "p" + i).ToArray();
		var grid = Grid(root, new[] { 23, 24 }, pics, out var door);
		// The count starts at 7 moves.
		Assert.Equal("7", grid.CountText.text);
		// Cell 23 borders the open cells 18 and 22, so it may be uncovered.
		UnityHost.Click(grid.allBtns[23].gameObject);
		Assert.False(grid.allBtns[24].gameObject.activeSelf);     // the like picture beside an open cell shows too
		Assert.True(grid.allShows.All(s => s.gameObject.activeSelf));
		Assert.True(door.activeSelf);
		// The tap cost one move, bringing the count from 7 to 6.
		Assert.Equal("6", grid.CountText.text);
		GameHost.NoErrors();
	}

	[Fact]
	public void EveryTapCostsAMoveAndTheSeventhWithoutASolveDealsTheGridAgain()
	{
		var root = Start(level: 19, scene: 1);
		// These cells form the top-left 3x3 block: rows 0 to 2, columns 0 to 2.
		var covered = new[] { 0, 1, 2, 5, 6, 7, 10, 11, 12 };
		var grid = Grid(root, covered, Enumerable.Range(0, 25).Select(i => "p" + i).ToArray(), out var door);
		UnityHost.Click(grid.allBtns[6].gameObject);              // no open neighbour: refused, one move used
		Assert.True(grid.allBtns[6].gameObject.activeSelf);
		Assert.Equal("6", grid.CountText.text);
		UnityHost.Click(grid.allBtns[7].gameObject);              // beside open cell 8
		Assert.False(grid.allBtns[7].gameObject.activeSelf);
		// Cell 0 borders only the covered cells 1 and 5. These five refused taps bring the total
		// to seven, which deals the grid again.
		for (int i = 0; i < 5; i++) UnityHost.Click(grid.allBtns[0].gameObject);
		// The count is back at 7, and cell 7, uncovered earlier, is covered again with the rest.
		Assert.Equal("7", grid.CountText.text);
		Assert.True(covered.All(i => grid.allBtns[i].gameObject.activeSelf && !grid.allShows[i].gameObject.activeSelf));
		Assert.False(door.activeSelf);
		GameHost.NoErrors();
	}

	[Fact]
	public void AWireRunsFromTheChosenSourceToAFreeTargetAndOnlyTheRightFourOpen()
	{
		var root = Start(level: 1, scene: 2);
		var box = Obj("wires", root, false);
		Transform Group(string n) => Obj(n, box.transform).transform;
		// btn holds the sources and btn2 the targets. sele marks the chosen source, linkBool marks
		// taken targets, and link holds one wire per target under each source.
		var (btn, btn2, sele, link, used) = (Group("btn"), Group("btn2"), Group("sele"), Group("link"), Group("linkBool"));
		for (int i = 1; i <= 4; i++)
		{
			var n = i.ToString();
			Obj(n, btn, true, true); Obj(n, btn2, true, true); Obj(n, sele, false); Obj(n, used, false);
			var wires = Obj(n, link).transform;
			for (int j = 1; j <= 4; j++) Obj(j.ToString(), wires, false);
		}
		var restart = Obj("reStart", box.transform, true, true);
		var door = Obj("door", root, false);
		Add<g1_jiedianxian>(box, c => c.完成后要打开的物体列表 = new[] { door });
		// Every source and target sends its tap to the component's Click1.
		foreach (var t in btn.Cast<Transform>().Concat(btn2.Cast<Transform>())) EventInterface.AddOnEvent(t.gameObject, box, "Click1", "onClick");
		// Lists every shown wire as source>target, for example "2>3" for wire 3 under source 2.
		string Wires() => string.Join(" ", link.Cast<Transform>().SelectMany(s => s.Cast<Transform>().Where(w => w.gameObject.activeSelf).Select(w => s.name + ">" + w.name)));
		void Wire(int from, int to) { UnityHost.Click(btn.Find(from.ToString()).gameObject); UnityHost.Click(btn2.Find(to.ToString()).gameObject); }

		UnityHost.Click(btn.Find("1").gameObject);
		UnityHost.Click(btn.Find("2").gameObject);             // another source takes the choice
		Assert.Equal("False True", sele.Find("1").gameObject.activeSelf + " " + sele.Find("2").gameObject.activeSelf);
		// Target 3 is tapped with source 2 chosen, so wire 2>3 shows and target 3 is taken.
		UnityHost.Click(btn2.Find("3").gameObject);
		Wire(1, 3);                                            // target 3 is taken: no wire, the choice drops
		Assert.Equal("2>3", Wires());
		Assert.False(sele.Find("1").gameObject.activeSelf);
		UnityHost.Click(restart);
		Assert.Equal("", Wires());
		Assert.False(used.Find("3").gameObject.activeSelf);
		// These are three of the four right wires; the door stays shut until 4>4.
		Wire(1, 2); Wire(2, 3); Wire(3, 1);
		Assert.False(door.activeSelf);
		Wire(4, 4);
		Assert.True(door.activeSelf);
		UnityHost.Click(btn.Find("1").gameObject);             // solved: taps do nothing more
		Assert.False(sele.Find("1").gameObject.activeSelf);
		GameHost.NoErrors();
	}

	[Fact]
	public void ATapStopsTheMovingMarkAndOnlyATapInsideTheBandOpens()
	{
		var root = Start(level: 18, scene: 3);
		var box = Obj("timing", root, false);
		var mark = Obj("item", box.transform, true, true).transform;
		var btn = Obj("btn", box.transform, true, true);
		var door = Obj("door", root, false);
		// A tap succeeds only while the mark's y lies between min 300 and max 404.
		Add<g18_click>(box, c => { c.item = mark; c.btn = btn.transform; c.min = 300; c.max = 404; c.完成后要打开的物体列表 = new[] { door }; });
		UnityHost.Run(0.2f);
		UnityHost.Click(btn);                                  // too low: the mark stops, flashes, then goes on
		float stopped = mark.localPosition.y;
		// After 0.2 s the mark has only risen to between 60 and 100, below the band.
		Assert.InRange(stopped, 60f, 100f);
		UnityHost.Run(0.3f);
		UnityHost.Click(btn);                                  // taps during the flash are ignored
		Assert.Equal(stopped, mark.localPosition.y);
		UnityHost.Run(0.2f);
		// Once the flash ends, the mark moves on upward.
		Assert.True(mark.localPosition.y > stopped);
		// Waits at most 2 s for the mark to pass 320, which is inside the band.
		UnityHost.RunUntil(() => mark.localPosition.y > 320f, 2f);
		UnityHost.Click(btn);
		Assert.False(door.activeSelf);                         // opens after the flash
		UnityHost.Run(0.5f);
		Assert.True(door.activeSelf);
		GameHost.NoErrors();
	}
}
