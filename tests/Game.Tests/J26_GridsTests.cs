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
		var btns = Enumerable.Range(0, 25).Select(i => Obj("b" + i, box.transform, covered.Contains(i), true).transform).ToArray();
		var shows = Enumerable.Range(0, 25).Select(i => Obj(pictures[i], box.transform, !covered.Contains(i), true).transform).ToArray();
		var text = Obj("count", box.transform).AddComponent<Text>();
		var d = door = Obj("door", root, false);
		return Add<g19_gride>(box, c => { c.allBtns = btns; c.allShows = shows; c.CountText = text; c.完成后要打开的物体列表 = new[] { d }; });
	}

	[Fact]
	public void UncoveringACellNextToAnOpenOneAlsoUncoversItsLikePicturesAndOpens()
	{
		var root = Start(level: 19, scene: 1);
		var pics = Enumerable.Range(0, 25).Select(i => i == 23 || i == 24 ? "star" : "p" + i).ToArray();
		var grid = Grid(root, new[] { 23, 24 }, pics, out var door);
		Assert.Equal("7", grid.CountText.text);
		UnityHost.Click(grid.allBtns[23].gameObject);
		Assert.False(grid.allBtns[24].gameObject.activeSelf);     // the like picture beside an open cell shows too
		Assert.True(grid.allShows.All(s => s.gameObject.activeSelf));
		Assert.True(door.activeSelf);
		Assert.Equal("6", grid.CountText.text);
		NoErrors();
	}

	[Fact]
	public void EveryTapCostsAMoveAndTheSeventhWithoutASolveDealsTheGridAgain()
	{
		var root = Start(level: 19, scene: 1);
		var covered = new[] { 0, 1, 2, 5, 6, 7, 10, 11, 12 };
		var grid = Grid(root, covered, Enumerable.Range(0, 25).Select(i => "p" + i).ToArray(), out var door);
		UnityHost.Click(grid.allBtns[6].gameObject);              // no open neighbour: refused, one move used
		Assert.True(grid.allBtns[6].gameObject.activeSelf);
		Assert.Equal("6", grid.CountText.text);
		UnityHost.Click(grid.allBtns[7].gameObject);              // beside open cell 8
		Assert.False(grid.allBtns[7].gameObject.activeSelf);
		for (int i = 0; i < 5; i++) UnityHost.Click(grid.allBtns[0].gameObject);
		Assert.Equal("7", grid.CountText.text);
		Assert.True(covered.All(i => grid.allBtns[i].gameObject.activeSelf && !grid.allShows[i].gameObject.activeSelf));
		Assert.False(door.activeSelf);
		NoErrors();
	}
}
