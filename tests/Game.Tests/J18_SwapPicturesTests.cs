using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J18: swap-tile pictures (pingtuOP, pingtuOP_1): select a slot (its pictures outlined), then
/// another to swap what they show.</summary>
public class J18_SwapPicturesTests
{
	/// <summary>Slots "1".."count", each holding one picture per tile number (Image + outline).</summary>
	static T Picture<T>(int count, string ansStr) where T : baseGuizi
	{
		var close = GameHost.Obj("s1_pingtu", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<T>(close);
		for (int s = 1; s <= count; s++)
		{
			var slot = Puzzles.Kid(close, s.ToString()).transform;
			for (int n = 1; n <= count; n++)
			{
				var pic = Puzzles.Kid(slot, n.ToString());
				pic.AddComponent<Image>();
				pic.AddComponent<_2dxFX_Outline>();
			}
		}
		typeof(T).GetField("ansStr").SetValue(step, ansStr);
		Puzzles.Open(step);
		return step;
	}

	static Transform Slot(Component step, int s) => step.transform.Find(s.ToString());

	/// <summary>The picture a slot shows (the one active child).</summary>
	static string Shows(Component step, int s)
	{
		string shown = "";
		foreach (Transform pic in Slot(step, s)) if (pic.gameObject.activeSelf) shown += pic.name;
		return shown;
	}

	static bool Outlined(Component step, int s) => Slot(step, s).GetChild(0).GetComponent<_2dxFX_Outline>().enabled;

	[Fact]
	public void SwappingThePicturesIntoTheAnswerSolvesIt()
	{
		var step = Picture<pingtuOP>(4, "2,1,4,3");
		Assert.Equal("1", Shows(step, 1));

		Puzzles.Click(Slot(step, 1));
		Assert.True(Outlined(step, 1));
		Puzzles.Click(Slot(step, 2));
		Assert.Equal("2", Shows(step, 1));
		Assert.Equal("1", Shows(step, 2));
		Assert.False(Outlined(step, 1));
		Assert.Equal(-1, Puzzles.Over());

		// Selecting a slot twice drops the selection; then 3 and 4 swap and the picture is right.
		Puzzles.Click(Slot(step, 3));
		Puzzles.Click(Slot(step, 3));
		Assert.False(Outlined(step, 3));
		Puzzles.Click(Slot(step, 3));
		Puzzles.Click(Slot(step, 4));
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(step.transform));
		Puzzles.NoErrors();
	}

	[Fact]
	public void OnlyNeighbouringSlotsSwap()
	{
		// A 3x3 picture that starts mixed (slot 3 shows 5, slot 4 shows 4, slot 6 shows 7). Slots 3 and 4
		// are not neighbours (row ends); 3 and 6 are (one above the other).
		var step = Picture<pingtuOP_1>(9, "9,8,7,4,1,5,6,3,2");
		Puzzles.Click(Slot(step, 3));
		Puzzles.Click(Slot(step, 4));
		Assert.Equal("5", Shows(step, 3));
		Assert.Equal("4", Shows(step, 4));
		// The selection moved to slot 4.
		Assert.False(Outlined(step, 3));
		Assert.True(Outlined(step, 4));
		Puzzles.Click(Slot(step, 4));

		Puzzles.Click(Slot(step, 3));
		Puzzles.Click(Slot(step, 6));
		Assert.Equal("7", Shows(step, 3));
		Assert.Equal("5", Shows(step, 6));
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}
	static GameObject Outlined(Transform parent, string name, bool active = true)
	{
		var go = Puzzles.Kid(parent, name, active: active);
		go.AddComponent<Image>();
		go.AddComponent<_2dxFX_Outline>();
		return go;
	}

	/// <summary>The cabinet close-up s1_kaimen with its slots, pieces and group pictures, opened.</summary>
	static pingtuOP_g1_kaimen Kaimen(string ansStr = null)
	{
		var close = GameHost.Obj("s1_kaimen", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<pingtuOP_g1_kaimen>(close);
		step.ansStr = ansStr;
		// Small slots put/1..21 and large slots put_da/1..13, each holding its piece (child 0) or not;
		// new pieces gzi/1_n (small) and gzi/2_n (large); one "ok" picture per finished group.
		foreach (var (dir, count) in new[] { ("put", 21), ("put_da", 13) })
		{
			var slots = Puzzles.Kid(close, dir).transform;
			for (int i = 1; i <= count; i++) Outlined(Puzzles.Kid(slots, i.ToString()).transform, "piece", false);
		}
		var gzi = Puzzles.Kid(close, "gzi").transform;
		foreach (var n in new[] { "1_1", "1_2", "1_3", "1_4", "1_5", "1_6", "2_1", "2_2", "2_3", "2_4" }) Outlined(gzi, n);
		var ok = Puzzles.Kid(close, "ok").transform;
		for (int i = 1; i <= 6; i++) Puzzles.Kid(ok, i.ToString(), active: false);
		Puzzles.Open(step);
		return step;
	}

	[Fact]
	public void SwappingTheCabinetTilesIntoTheAnswerOpensIt()
	{
		var step = Kaimen("2,1");
		// Tiles "1" and "2" (wired to Click1 in the scene), each with one picture per tile number.
		var tiles = Puzzles.Kid(step.transform, "tiles").transform;
		foreach (var t in new[] { Puzzles.Kid(tiles, "1"), Puzzles.Kid(tiles, "2") })
			foreach (var n in new[] { "1", "2" }) Outlined(t.transform, n);
		step.Click1(tiles.Find("1"));
		step.Click1(tiles.Find("2"));
		Assert.True(tiles.Find("1/2").gameObject.activeSelf);
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void PlacingEveryPieceInItsSlotsLocksEachGroupAndOpensTheDoorOnceAllowed()
	{
		var step = Kaimen();
		var close = step.transform;
		var ok = close.Find("ok");
		bool Full(string slot) => close.Find(slot + "/piece").gameObject.activeSelf;
		void Place(string piece, string slot)
		{
			Puzzles.Click(close.Find("gzi/" + piece));
			Puzzles.Click(close.Find(slot));
		}

		// A new piece goes into the slot clicked next; a full slot's piece moves to an empty one.
		Place("1_1", "put/5");
		Assert.True(Full("put/5"));
		Assert.False(close.Find("gzi/1_1").gameObject.activeSelf);
		Puzzles.Click(close.Find("put/5"));
		Assert.True(close.Find("put/5/piece").GetComponent<_2dxFX_Outline>().enabled);
		Puzzles.Click(close.Find("put/6"));
		// Slot 6 finishes group 5: its piece gives way to the group's picture.
		Assert.False(Full("put/5"));
		Assert.False(Full("put/6"));
		Assert.True(ok.Find("5").gameObject.activeSelf);

		Place("2_1", "put_da/1");
		Place("2_2", "put_da/4");
		Assert.False(ok.Find("2").gameObject.activeSelf);
		Place("1_2", "put/10");
		Place("2_3", "put_da/7");
		Place("1_3", "put/12");
		Place("1_4", "put/8");
		Place("1_5", "put/13");
		Place("2_4", "put_da/3");
		Assert.Equal("12345", string.Concat(ok.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));

		// The step may not run yet; the finished groups stay finished, and a later click opens it.
		Puzzles.NeedsUndoneStep(step);
		Place("1_6", "put/11");
		Assert.True(ok.Find("6").gameObject.activeSelf);
		Assert.Equal(-1, Puzzles.Over());
		SQLManager.GetInstance().SaveOverGuiZi(1, 1, 9, 1);
		Puzzles.Click(close.Find("put/1"));
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(close));
		Puzzles.NoErrors();
	}
}
