using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J17: sliding tiles (move_fk_g1, move_fk_g2, btnClick) on a 3x3 board, tile 9 the blank.</summary>
public class J17_SlidingTilesTests
{
	static Vector3 Slot(int cell) => new Vector3(cell % 3 * 100, -(cell / 3) * 100, 0);

	/// <summary>Tiles "1".."9" under btnRoot (each clicked through btnClick), slots "1".."9" under posRoot.</summary>
	static T Board<T>(System.Action<T> set = null) where T : baseGuizi
	{
		var close = GameHost.Obj("s1_fk", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<T>(close);
		var tiles = Puzzles.Kid(close, "btnRoot").transform;
		var slots = Puzzles.Kid(close, "posRoot").transform;
		for (int n = 1; n <= 9; n++)
		{
			Puzzles.Kid(tiles, n.ToString(), Slot(n - 1).x, Slot(n - 1).y).AddComponent<btnClick>();
			Puzzles.Kid(slots, n.ToString(), Slot(n - 1).x, Slot(n - 1).y);
		}
		set?.Invoke(step);
		Puzzles.Open(step);
		return step;
	}

	static Transform Tile(Component step, int n) => step.transform.Find("btnRoot/" + n);

	/// <summary>What the player sees: the tile number in each cell, read from where the tiles stand; the
	/// cell no tile stands on is the blank, 9.</summary>
	static int[] Cells(Component step)
	{
		var cells = Enumerable.Repeat(9, 9).ToArray();
		for (int n = 1; n <= 8; n++)
			for (int c = 0; c < 9; c++)
				if (Vector3.Distance(Tile(step, n).localPosition, Slot(c)) < 1) cells[c] = n;
		return cells;
	}

	/// <summary>The tiles to click, in order, to bring the cells to 1..9 (breadth-first search).</summary>
	static List<int> Solve(int[] start)
	{
		string goal = "123456789", from = string.Concat(start);
		var back = new Dictionary<string, string> { [from] = null };
		var queue = new Queue<string>(new[] { from });
		while (queue.Count > 0 && !back.ContainsKey(goal))
		{
			var s = queue.Dequeue();
			int b = s.IndexOf('9');
			foreach (int d in new[] { -3, 3, -1, 1 })
			{
				int t = b + d;
				if (t < 0 || t > 8 || (d == 1 && b % 3 == 2) || (d == -1 && b % 3 == 0)) continue;
				var a = s.ToCharArray(); a[b] = a[t]; a[t] = '9';
				var n = new string(a);
				if (back.ContainsKey(n)) continue;
				back[n] = s; queue.Enqueue(n);
			}
		}
		var moves = new List<int>();
		for (var s = goal; back[s] != null; s = back[s]) moves.Insert(0, back[s][s.IndexOf('9')] - '0');
		return moves;
	}

	[Fact]
	public void TheShuffledBoardIsSolvedByClickingTilesIntoTheBlank()
	{
		var step = Board<move_fk_g2>();
		var cells = Cells(step);
		Assert.NotEqual(Enumerable.Range(1, 9), cells);
		foreach (int tile in Solve(cells))
		{
			Assert.Equal(-1, Puzzles.Over());
			Puzzles.Click(Tile(step, tile), 0.4f);
		}
		Assert.Equal(Enumerable.Range(1, 9), Cells(step));
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(step.transform));
		Puzzles.NoErrors();
	}

	[Fact]
	public void OnlyATileNextToTheBlankMovesAndOneMoveAtATime()
	{
		// The preset answer leaves 8 and the blank swapped: the last row reads 7, blank, 8.
		var step = Board<move_fk_g1>(s => s.oneAns = new[] { 1, 2, 3, 4, 5, 6, 7, 9, 8 });
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 9, 8 }, Cells(step));

		// Tile 1 is not next to the blank: nothing moves.
		Puzzles.Click(Tile(step, 1), 0.4f);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 9, 8 }, Cells(step));

		// Tile 5 slides down; a click during its slide is ignored.
		Puzzles.Click(Tile(step, 5), 0.05f);
		Puzzles.Click(Tile(step, 4), 0.4f);
		Assert.Equal(new[] { 1, 2, 3, 4, 9, 6, 7, 5, 8 }, Cells(step));
		Puzzles.Click(Tile(step, 5), 0.4f);
		Assert.Equal(-1, Puzzles.Over());

		Puzzles.Click(Tile(step, 8), 0.4f);
		Assert.Equal(Enumerable.Range(1, 9), Cells(step));
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void EveryShuffleOfAFourByFourBoardCanBeSolved()
	{
		var step = Puzzles.Step<move_fk_g2>(GameHost.Obj("s1_fk", Puzzles.Begin(), false).transform);
		step.xCount = 4;
		step.yCount = 4;
		step.noneNumb = 16;
		for (int n = 0; n < 20; n++)
		{
			var order = step.RandomSort(new System.Collections.ArrayList(Enumerable.Range(1, 16).ToList())).Cast<int>().ToList();
			var tiles = order.Where(t => t != 16).ToList();
			int inversions = Enumerable.Range(0, 15).Sum(i => tiles.Skip(i + 1).Count(t => t < tiles[i]));
			// Four wide: solvable when the inversions and the blank's row (from the top) differ in parity.
			Assert.Equal(1, (inversions + order.IndexOf(16) / 4) % 2);
		}
	}
}
