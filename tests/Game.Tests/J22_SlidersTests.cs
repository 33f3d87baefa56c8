using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J22: slider locks (pic_R_L_move, pic_UP_Down_move, g12_huakuai).</summary>
public class J22_SlidersTests
{
	[Fact]
	public void SlidersBounceAcrossTheirStopsAndOpenAtTheAnswer()
	{
		var close = GameHost.Obj("s1_slider", Puzzles.Begin(), false).transform;
		close.gameObject.AddComponent<Image>();
		var step = Puzzles.Step<pic_R_L_move>(close);
		var op = Puzzles.Kid(close, "op").transform;
		var a = Puzzles.Kid(op, "1").transform;
		var b = Puzzles.Kid(op, "2").transform;
		step.btnCount = 2;
		step.levelCount = 3;
		step.targetPos1 = 10; step.targetPos2 = 20; step.targetPos3 = 30;
		step.ans1 = 2; step.ans2 = 1;
		Puzzles.Open(step);
		UnityHost.Run(0.4f);
		Assert.Equal(10f, a.localPosition.x);

		// Slider b goes 0, 1, 2 and bounces back to 1; slider a goes 0, 1, 2.
		Puzzles.Click(b, 0.4f);
		Puzzles.Click(b, 0.4f);
		Puzzles.Click(b, 0.4f);
		Assert.Equal(20f, b.localPosition.x);
		Puzzles.Click(a, 0.4f);
		Assert.Equal(-1, Puzzles.Over());
		Puzzles.Click(a, 0.4f);
		Assert.Equal(30f, a.localPosition.x);
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(close));

		// Solved sliders no longer move; a click on the panel's background closes it.
		Puzzles.Click(a, 0.4f);
		Assert.Equal(30f, a.localPosition.x);
		Puzzles.Click(close, 0.5f);
		Assert.False(close.gameObject.activeSelf);
		Puzzles.NoErrors();
	}

	[Fact]
	public void BarsDragTheirNeighboursAlongAndEachSliderOnItsRowIsMarked()
	{
		var close = GameHost.Obj("s1_huakuai", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<g12_huakuai>(close);
		step.kuai = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			// The sliders start on rows 4, 4, 4, 3, 4 (the step's opening layout).
			step.kuai[i] = Puzzles.Kid(close, "kuai" + i, 0, i == 3 ? 30 : 40).transform;
			Puzzles.Kid(step.kuai[i], "mark", active: false);
		}
		step.tiao = new Transform[4];
		for (int i = 0; i < 4; i++) step.tiao[i] = Puzzles.Kid(close, "tiao" + i).transform;
		step.posY = new[] { 0f, 10f, 20f, 30f, 40f, 50f, 60f };
		step.answer = new[] { 3, 2, 4, 3, 4 };
		Puzzles.Open(step);

		// Sliders 0 and 2 only move when a bar pushes them.
		Puzzles.Click(step.kuai[0], 0.7f);
		Assert.Equal(40f, step.kuai[0].localPosition.y);

		// Slider 1 moves down a row; its bars follow but push nobody yet.
		Puzzles.Click(step.kuai[1], 0.7f);
		Assert.Equal(30f, step.kuai[1].localPosition.y);
		Assert.Equal(new[] { false, false, true, true, true }, System.Array.ConvertAll(step.kuai, k => k.Find("mark").gameObject.activeSelf));
		Assert.Equal(-1, Puzzles.Over());

		// Once more: the bar to its left drags slider 0 down to row 3 with it.
		Puzzles.Click(step.kuai[1], 0.7f);
		Assert.Equal(30f, step.kuai[0].localPosition.y);
		Assert.Equal(new[] { true, true, true, true, true }, System.Array.ConvertAll(step.kuai, k => k.Find("mark").gameObject.activeSelf));
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}
}
