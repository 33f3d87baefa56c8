using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J19: the sum grid (changePosOP_shudu): 16 shuffled numbers swapped until every row and column
/// of the 4x4 grid adds up to ansNumb.</summary>
public class J19_SumGridTests
{
	// A magic square: every row and column makes 34.
	static readonly int[] square = { 16, 3, 2, 13, 5, 10, 11, 8, 9, 6, 7, 12, 4, 15, 14, 1 };

	static changePosOP_shudu Grid()
	{
		var close = GameHost.Obj("s1_shudu", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<changePosOP_shudu>(close);
		var btns = Puzzles.Kid(close, "btn").transform;
		var sele = Puzzles.Kid(close, "seleRoot").transform;
		for (int s = 1; s <= 16; s++)
		{
			var btn = Puzzles.Kid(btns, s.ToString()).transform;
			for (int n = 1; n <= 16; n++) Puzzles.Kid(btn, n.ToString());
			Puzzles.Kid(sele, s.ToString(), active: false);
		}
		step.numb = square.ToList();
		step.ansNumb = 34;
		Puzzles.Open(step);
		return step;
	}

	/// <summary>The number each button shows (its one active child).</summary>
	static int[] Shown(Component step) => Enumerable.Range(1, 16)
		.Select(s => int.Parse(step.transform.Find("btn/" + s).Cast<Transform>().Single(c => c.gameObject.activeSelf).name)).ToArray();

	static void Swap(Component step, int a, int b)
	{
		Puzzles.Click(step.transform.Find("btn/" + a));
		Assert.True(step.transform.Find("seleRoot/" + a).gameObject.activeSelf);
		Puzzles.Click(step.transform.Find("btn/" + b));
	}

	[Fact]
	public void SwappingTheShuffledNumbersUntilEveryLineMakesTheSumSolvesIt()
	{
		var step = Grid();
		var shown = Shown(step);
		Assert.Equal(square.OrderBy(n => n), shown.OrderBy(n => n));
		// Put each number back where the square has it, one swap at a time.
		for (int i = 0; i < 16; i++)
		{
			if (shown[i] == square[i]) continue;
			int j = System.Array.IndexOf(shown, square[i], i + 1);
			Swap(step, i + 1, j + 1);
			(shown[i], shown[j]) = (shown[j], shown[i]);
			Assert.Equal(shown, Shown(step));
		}
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(step.transform));
		Puzzles.NoErrors();
	}

	[Fact]
	public void AGridWhoseRowsAddUpButNotItsColumnsStaysShut()
	{
		var step = Grid();
		var shown = Shown(step);
		// Sorting the square's rows keeps each row's sum (34) but breaks the columns.
		var rowsOnly = square.Select((n, i) => (n, i)).GroupBy(p => p.i / 4).SelectMany(g => g.Select(p => p.n).OrderBy(n => n)).ToArray();
		for (int i = 0; i < 16; i++)
		{
			if (shown[i] == rowsOnly[i]) continue;
			int j = System.Array.IndexOf(shown, rowsOnly[i], i + 1);
			Swap(step, i + 1, j + 1);
			(shown[i], shown[j]) = (shown[j], shown[i]);
		}
		Assert.Equal(rowsOnly, Shown(step));
		Assert.Equal(-1, Puzzles.Over());
		Puzzles.NoErrors();
	}
}
