/*
 * Drives the light and toggle puzzles through Puzzles. Each test builds the named close-up, adds
 * buttons and lamps as children that the step finds by name or through its root fields, opens the
 * step and presses buttons. On reads a root's state as the concatenated names of its active
 * children in child order, so "345" means lights 3, 4 and 5 are on. Over is expected to stay -1
 * until the press that solves a step and to read 1 after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J23: lights and toggles (g1_, g1_s11_clickGame, g1_btnClickGame, g18_showNum, SaoLei,
/// HuaDongPW with PW_box).</summary>
public class J23_LightsTests
{
	static Transform Close(string name) => GameHost.Obj(name, Puzzles.Begin(), false).transform;

	static string On(Transform root) => string.Concat(root.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

	/// <summary>
	/// Each path goes through Transform.Find on the close-up, so a nested path such as "btn/4"
	/// reaches a child of a child.
	/// </summary>
	static void Press(Transform close, params string[] paths)
	{
		foreach (var p in paths) Puzzles.Click(close.Find(p));
	}

	[Fact]
	public void SwitchingAllFiveLightsOnOpensIt()
	{
		var close = Close("s1_lights");
		var step = Puzzles.Step<g1_>(close);
		foreach (var n in new[] { "btn1", "btn2", "btn3", "btn4", "btn5", "reStartBtn" }) Puzzles.Kid(close, n);
		var lights = Puzzles.Kid(close, "root").transform;
		for (int i = 1; i <= 5; i++) Puzzles.Kid(lights, i.ToString(), active: false);
		Puzzles.Open(step);

		Press(close, "btn3", "btn4");
		Assert.Equal("345", On(lights));
		// Restart turns every light off.
		Press(close, "reStartBtn");
		Assert.Equal("", On(lights));
		Press(close, "btn3", "btn4", "btn2");
		Assert.Equal("2345", On(lights));
		Assert.Equal(-1, Puzzles.Over());
		// Only this fifth press, btn1, completes the row of five.
		Press(close, "btn1");
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(close));
		Puzzles.NoErrors();
	}

	[Fact]
	public void EachButtonTogglesItsLightAndTheTwoAfterIt()
	{
		var close = Close("s1_click");
		var step = Puzzles.Step<g1_s11_clickGame>(close);
		// anRoot holds dark twins of the lights. In the assertions below, the lit lights and the
		// shown twins split 1 to 5 between them.
		step.anRoot = Puzzles.Kid(close, "an").transform;
		step.lightRoot = Puzzles.Kid(close, "light").transform;
		step.btnRoot = Puzzles.Kid(close, "btn").transform;
		for (int i = 1; i <= 5; i++)
		{
			Puzzles.Kid(step.anRoot, i.ToString());
			Puzzles.Kid(step.lightRoot, i.ToString(), active: false);
			Puzzles.Kid(step.btnRoot, i.ToString());
		}
		Puzzles.Open(step);

		// Button 4 toggles 4, then 1 and 2 (wrapping past 5); its dark twins go the other way.
		Press(close, "btn/4");
		Assert.Equal("124", On(step.lightRoot));
		Assert.Equal("35", On(step.anRoot));
		// Three more toggles still leave the row short of all five on.
		Press(close, "btn/1", "btn/2", "btn/3");
		Assert.Equal(-1, Puzzles.Over());
		Press(close, "btn/5");
		Assert.Equal("12345", On(step.lightRoot));
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void TheThreeBarsReachFourTwoFourAndExtraPressesAreLostAtTheEnds()
	{
		var close = Close("s1_bars");
		var step = Puzzles.Step<g1_btnClickGame>(close);
		// Each bar root has six segments named 0 to 5, and a bar's value is how many of them are
		// active.
		foreach (var n in new[] { "btn1", "btn2", "btn3", "reStart" }) Puzzles.Kid(close, n);
		var bars = new Transform[3];
		for (int b = 0; b < 3; b++)
		{
			bars[b] = Puzzles.Kid(close, "root" + (b + 1)).transform;
			for (int i = 0; i < 6; i++) Puzzles.Kid(bars[b], i.ToString());
		}
		Puzzles.Open(step);
		int[] Lit() => bars.Select(b => On(b).Length).ToArray();
		// The step sets the starting values 2, 5 and 4 itself when it opens.
		Assert.Equal(new[] { 2, 5, 4 }, Lit());

		// btn3 raises the third bar by two and the second by one; both stop at 6, so a second press is lost.
		Press(close, "btn3", "btn3");
		Assert.Equal(new[] { 2, 6, 6 }, Lit());
		Press(close, "reStart");
		Assert.Equal(new[] { 2, 5, 4 }, Lit());

		// These four presses reach 6, 2, 5, while the answer is 4, 2, 4.
		Press(close, "btn1", "btn3", "btn2", "btn1");
		Assert.Equal(new[] { 6, 2, 5 }, Lit());
		Assert.Equal(-1, Puzzles.Over());
		// From 6, 2, 5 one btn2 press lowers the first bar by two and the third by one, which
		// gives the answer.
		Press(close, "btn2");
		Assert.Equal(new[] { 4, 2, 4 }, Lit());
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void LeversShowTheirCombinedNumberAndSetItsHintPage()
	{
		var close = GameHost.Obj("s1_levers", Puzzles.Begin(online: true), false).transform;
		var step = Puzzles.Step<g18_showNum>(close);
		// Four levers are made, but only the first three are pulled.
		step.btns = Enumerable.Range(0, 4).Select(i => Puzzles.Kid(close, "lever" + i).transform).ToArray();
		step.shows = Puzzles.Kid(close, "shows").transform;
		// The pictures are named by lever number, plus "12" for levers 1 and 2 together.
		foreach (var n in new[] { "1", "2", "3", "4", "12" }) Puzzles.Kid(step.shows, n, active: false);
		// The game scene's uiManager builds the level's hint-page list.
		GameManager.GetInstance().setHaveOverPage();
		Puzzles.Open(step);

		// Each pull waits 0.6 s for the lever to travel, and the pulled lever 0 then sits at y
		// 124.
		Puzzles.Click(step.btns[0], 0.6f);
		Assert.Equal("1", On(step.shows));
		Assert.Equal(124f, step.btns[0].localPosition.y);
		Puzzles.Click(step.btns[1], 0.6f);
		Assert.Equal("12", On(step.shows));
		// Showing 12 also sets the PlayerPrefs key PageOpOver1_4 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("PageOpOver1_4"));
		// No picture for 1, 2 and 3 together: each lever's own number shows.
		Puzzles.Click(step.btns[2], 0.6f);
		Assert.Equal("123", On(step.shows));
		// A second pull moves lever 0 to y 239 and takes its 1 out of the shown set.
		Puzzles.Click(step.btns[0], 0.6f);
		Assert.Equal(239f, step.btns[0].localPosition.y);
		Assert.Equal("23", On(step.shows));
		Puzzles.NoErrors();
	}

	[Fact]
	public void MarkingTheMinesInAnyOfTheAnswerPatternsOpensIt()
	{
		var close = Close("s1_saolei");
		var step = Puzzles.Step<SaoLei>(close);
		step.btns = Enumerable.Range(0, 10).Select(i =>
		{
			var b = Puzzles.Kid(close, i.ToString()).transform;
			// Each of the ten cells has a background and a hidden mark.
			Puzzles.Kid(b, "bg");
			Puzzles.Kid(b, "mark", active: false);
			return b;
		}).ToList();
		// Builds a ten-entry answer with true at the listed cells.
		bool[] Marks(params int[] on) => Enumerable.Range(0, 10).Select(on.Contains).ToArray();
		step.ans = Marks(0, 3, 8, 9);
		step.ans2 = Marks(3, 8);
		step.ans3 = Marks(1, 2);
		Puzzles.Open(step);
		// After opening, cells 3, 8 and 9 are marked. This is none of the three answers: ans also
		// needs 0, and ans2 lacks 9.
		Assert.Equal("389", string.Concat(step.btns.Where(b => b.Find("mark").gameObject.activeSelf).Select(b => b.name)));

		// A wrong mark, unmarked again; reopening puts the starting marks back.
		Press(close, "5", "5", "1");
		Assert.Equal(-1, Puzzles.Over());
		close.gameObject.SetActive(false);
		close.gameObject.SetActive(true);
		Assert.False(step.btns[1].Find("mark").gameObject.activeSelf);

		// The second pattern is as good as the first.
		Press(close, "9");
		// Unmarking 9 leaves cells 3 and 8, which is exactly ans2.
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(close));
		Puzzles.NoErrors();
	}

	[Fact]
	public void HoveringEveryPieceToItsSecondFaceOpensIt()
	{
		var close = Close("s1_huadong");
		var step = Puzzles.Step<HuaDongPW>(close);
		step.btn = Puzzles.Kid(close, "btn").transform;
		var pieces = Enumerable.Range(0, 4).Select(i =>
		{
			// The pieces are children of btn. Pieces 0 to 2 carry the PW tag and piece 3 does not,
			// and each gets a PW_box plus two hidden faces.
			var p = Puzzles.Kid(step.btn, i.ToString());
			if (i < 3) p.tag = "PW";
			p.AddComponent<PW_box>();
			Puzzles.Kid(p.transform, "face0", active: false);
			Puzzles.Kid(p.transform, "face1", active: false);
			return p.transform;
		}).ToArray();
		// Pieces 0 and 3 are black and pieces 1 and 2 white. After opening, a black piece shows
		// face1 and a white one face0.
		step.black = new[] { pieces[0], pieces[3] };
		step.white = new[] { pieces[1], pieces[2] };
		Puzzles.Open(step);
		Assert.True(pieces[0].Find("face1").gameObject.activeSelf);
		Assert.True(pieces[1].Find("face0").gameObject.activeSelf);

		// Hovering a white piece turns it to face1.
		UnityHost.Enter(pieces[1].gameObject);
		Assert.True(pieces[1].Find("face1").gameObject.activeSelf);
		// Closed and opened again, each piece shows one face.
		step.gameObject.SetActive(false);
		Puzzles.Open(step);
		Assert.Equal("face0", On(pieces[1]));
		UnityHost.Enter(pieces[1].gameObject);
		// A black piece flips the other way.
		UnityHost.Enter(pieces[0].gameObject);
		Assert.False(pieces[0].Find("face1").gameObject.activeSelf);
		// Pieces 1 and 2 are on face1 and piece 0 is off it, yet the step is still unsolved.
		UnityHost.Enter(pieces[2].gameObject);
		Assert.Equal(-1, Puzzles.Over());
		// A second hover flips piece 0 back, and the step opens in this state.
		UnityHost.Enter(pieces[0].gameObject);
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(close));
		Puzzles.NoErrors();
	}
}
