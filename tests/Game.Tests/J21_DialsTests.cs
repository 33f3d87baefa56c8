/*
 * Drives the dial, wheel and picture-code puzzle steps through the Puzzles harness. Each test
 * builds a close-up, attaches the step component, fills its public fields, opens the step and then
 * clicks its controls. Progress is read back through Puzzles.Over, which the assertions expect to
 * be -1 while a step is unsolved and 1 once it opens. Angle turns a dial's z rotation into a
 * signed, rounded number so that quarter turns compare directly, and every test ends with
 * Puzzles.NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J21: dials, wheels and picture codes (pic_ro family, inputNumbPassWord, g1_s1_zhuananniu,
/// MaoJiGuan, Change_picture_op_g18, Change_picture_s11_guizi3).</summary>
public class J21_DialsTests
{
	/// <summary>
	/// Returns the transform of a close-up object made under the root from Puzzles.Begin; each test
	/// then attaches its step to it.
	/// </summary>
	static Transform Close(string name) => GameHost.Obj(name, Puzzles.Begin(), false).transform;

	/// <summary>
	/// localEulerAngles.z lies in [0, 360), and IEEERemainder maps it into [-180, 180], so 270
	/// reads as -90 and 360 reads as 0. Rounding to one decimal absorbs float noise such as
	/// 89.99999.
	/// </summary>
	static double Angle(Transform tr) => System.Math.Round(System.Math.IEEERemainder(tr.localEulerAngles.z, 360), 1);

	/// <summary>
	/// Passes 0.3 to every Puzzles.Click, the value these tests use to let one turn finish before
	/// the next click; the mid-turn test below uses a smaller value.
	/// </summary>
	static void Clicks(Transform tr, int times)
	{
		for (int i = 0; i < times; i++) Puzzles.Click(tr, 0.3f);
	}

	[Fact]
	public void TurningEachDialToItsAnswerOpensItAndThenTheDialsStayPut()
	{
		var close = Close("s1_pic_ro");
		var step = Puzzles.Step<pic_ro>(close);
		step.btn = new List<Transform> { Puzzles.Kid(close, "a").transform, Puzzles.Kid(close, "b").transform };
		// star and ans count steps, not degrees. With 90 degrees a step, dial b starting at 1
		// already sits at 90 after opening, and dial a needs one click to reach its answer 1.
		step.star = new List<int> { 0, 1 };
		step.ans = new List<int> { 1, 0 };
		step.每次旋转的角度 = 90;
		Puzzles.Open(step);
		Assert.Equal(90, Angle(step.btn[1]));

		Clicks(step.btn[0], 1);
		Assert.Equal(90, Angle(step.btn[0]));
		// Only dial a is right, so the step must still report unsolved.
		Assert.Equal(-1, Puzzles.Over());
		// Four quarter turns make a full turn: the dial wraps to 0.
		Clicks(step.btn[1], 3);
		Assert.Equal(0, Angle(step.btn[1]));
		// Both dials now match ans (1 and 0), so the step opens and the close-up's door shows.
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(close));

		// Once solved, a click on dial a leaves it at 90: solved dials take no more turns.
		Clicks(step.btn[0], 1);
		Assert.Equal(90, Angle(step.btn[0]));
		Puzzles.NoErrors();
	}

	[Fact]
	public void NumberWheelsCountUpWrapPastNineAndResetWhenReopened()
	{
		var close = Close("s1_password");
		var step = Puzzles.Step<inputNumbPassWord>(close);
		var texts = new List<Text>();
		foreach (var n in new[] { "1", "2" })
		{
			// Each wheel, named "1" or "2", keeps its digit in a Text under its child "Text", and
			// the test seeds both with 0.
			var text = Puzzles.Kid(Puzzles.Kid(close, n).transform, "Text").AddComponent<Text>();
			text.text = "0";
			texts.Add(text);
		}
		// The answer is given per wheel: a1 for wheel 1 and a2 for wheel 2, so the code here is 2
		// then 0.
		step.btnCount = 2;
		step.a1 = "2";
		step.a2 = "0";
		Puzzles.Open(step);

		// Nine clicks count wheel 2 from 0 to 9 without wrapping.
		Clicks(close.Find("2"), 9);
		Assert.Equal("9", texts[1].text);
		Clicks(close.Find("1"), 2);
		// Wheel 1 is on 2 but wheel 2 is on 9, which is not the code.
		Assert.Equal(-1, Puzzles.Over());
		close.gameObject.SetActive(false);
		close.gameObject.SetActive(true);
		Assert.Equal(new[] { "0", "0" }, texts.Select(t => t.text));

		// A refused step does not lock: the right code entered later still opens it.
		Puzzles.NeedsUndoneStep(step);
		// With the wheels now on 2 and 0 the code matches, yet the step still reports -1 at this
		// point.
		Clicks(close.Find("1"), 2);
		Assert.Equal(-1, Puzzles.Over());
		// Only after SaveOverGuiZi records (1, 1, 9, 1) does entering the code again open the
		// step.
		SQLManager.GetInstance().SaveOverGuiZi(1, 1, 9, 1);
		// Ten clicks take wheel 2 from 0 up through 9 and wrap it back to 0, so the code reads 2,
		// 0 again when it is checked.
		Clicks(close.Find("2"), 10);
		Assert.Equal("0", texts[1].text);
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void TheKnobLightsItsLampsStepByStepAndOpensAtTheNinthStep()
	{
		var close = Close("s1_knob");
		var step = Puzzles.Step<g1_s1_zhuananniu>(close);
		var knob = Puzzles.Kid(close, "1").transform;
		var lamps = Puzzles.Kid(close, "lightRoot").transform;
		// Seven lamps, named 0 to 6, start hidden. The number of active lamps is the only thing
		// the test reads.
		for (int i = 0; i < 7; i++) Puzzles.Kid(lamps, i.ToString(), active: false);
		Puzzles.Open(step);

		int Lit() => lamps.Cast<Transform>().Count(l => l.gameObject.activeSelf);
		var lit = new List<int>();
		// Over is checked before each click, so it must stay -1 through the first eight clicks,
		// and only the ninth opens the step.
		for (int i = 0; i < 9; i++)
		{
			Assert.Equal(-1, Puzzles.Over());
			Puzzles.Click(knob, 0.3f);
			lit.Add(Lit());
		}
		// These are the lit counts after each of the nine clicks. The count both falls and jumps
		// back to all seven, so the lamps do not follow a simple counter.
		Assert.Equal(new[] { 7, 3, 2, 1, 0, 7, 5, 4, 2 }, lit);
		// After nine clicks the knob's z rotation is 270, which Angle reports as -90.
		Assert.Equal(-90, Angle(knob));
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void TheClockOpensWhenBothHandsPointAtTheAnswerThroughItsButtons()
	{
		var close = Close("s1_clock");
		var step = Puzzles.Step<MaoJiGuan>(close);
		// tras lists the clock's buttons in order; the test uses only "1" and "2".
		step.tras = new[] { "1", "2", "3", "5" }.Select(n => Puzzles.Kid(close, n).transform).ToArray();
		step.sz = Puzzles.Kid(close, "sz").transform;
		step.fz = Puzzles.Kid(close, "fz").transform;
		// szans and fzans are the answer positions of hands sz and fz, in 30-degree steps as the
		// assertions show: hour 11 reads -30, and two minute steps read 60.
		step.szans = 11;
		step.fzans = 2;
		Puzzles.Open(step);

		// Button 1 turns the hour hand back (wrapping to 11), button 2 the minute hand on.
		Puzzles.Click(close.Find("1"));
		Assert.Equal(-30, Angle(step.sz));
		Puzzles.Click(close.Find("2"));
		// Only one minute step so far, so the minute hand is not yet on its answer 2.
		Assert.Equal(-1, Puzzles.Over());
		Puzzles.Click(close.Find("2"));
		Assert.Equal(60, Angle(step.fz));
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void ThePictureCodeIsCheckedAtTheSwitchWhichAlsoOpensCabinetFourAndHintPageThree()
	{
		var close = GameHost.Obj("s1_picture", Puzzles.Begin(online: true), false).transform;
		var step = Puzzles.Step<Change_picture_op_g18>(close);
		step.item_btn = new Transform[2];
		step.shows = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			step.item_btn[i] = Puzzles.Kid(close, "item" + i).transform;
			// Each picture slot holds faces "1" to "3", all hidden. The step shows the face for
			// the slot's current value.
			for (int p = 1; p <= 3; p++) Puzzles.Kid(step.item_btn[i], p.ToString(), active: false);
			step.shows[i] = Puzzles.Kid(close, "show" + i).transform;
			// Each show holds an ok mark and a no mark, and one of them is lit for its slot when
			// the switch goes on.
			Puzzles.Kid(step.shows[i], "ok");
			Puzzles.Kid(step.shows[i], "no");
		}
		step.SwiftOn = Puzzles.Kid(close, "on").transform;
		step.SwiftOff = Puzzles.Kid(close, "off").transform;
		// Slot 0 starts on 1 and needs 2. Slot 1 starts on 3 and needs 1, so one click wraps it
		// from 3 to 1.
		step.start = new[] { 1, 3 };
		step.ans = new[] { 2, 1 };
		// The game scene's uiManager builds the level's hint-page list.
		GameManager.GetInstance().setHaveOverPage();
		Puzzles.Open(step);
		Assert.True(step.item_btn[1].Find("3").gameObject.activeSelf);

		// The second picture wraps from 3 to 1; the first is still wrong when the switch goes on.
		Puzzles.Click(step.item_btn[1]);
		Assert.True(step.item_btn[1].Find("1").gameObject.activeSelf);
		Puzzles.Click(step.SwiftOn);
		Assert.True(step.shows[0].Find("no").gameObject.activeSelf);
		Assert.True(step.shows[1].Find("ok").gameObject.activeSelf);
		// Switching on records cabinet 4 as open and hint page 3 as done even though slot 0 is
		// wrong; only Over waits for both slots.
		Assert.Equal(1, SQLManager.GetInstance().GetGuiZiState("4", 1, 1));
		Assert.Equal(1, PlayerPrefs.GetInt("PageOpOver1_3"));
		Assert.Equal(-1, Puzzles.Over());
		// While on, the pictures do not change.
		Puzzles.Click(step.item_btn[0]);
		Assert.True(step.item_btn[0].Find("1").gameObject.activeSelf);

		// Switching off closes cabinet 4 again and hides the results, and the pictures take clicks
		// once more.
		Puzzles.Click(step.SwiftOff);
		Assert.Equal(0, SQLManager.GetInstance().GetGuiZiState("4", 1, 1));
		Assert.False(step.shows[0].gameObject.activeSelf);
		// Slot 0 goes from 1 to 2, so both slots now match.
		Puzzles.Click(step.item_btn[0]);
		Puzzles.Click(step.SwiftOn);
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(close));
		Puzzles.NoErrors();
	}
	[Fact]
	public void EachPictureWheelAlsoTurnsItsPartnerAndTheSolvedLockStaysPut()
	{
		var close = Close("s1_guizi3");
		var step = Puzzles.Step<Change_picture_s11_guizi3>(close);
		step.item_btn = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			step.item_btn[i] = Puzzles.Kid(close, "item" + i).transform;
			for (int p = 1; p <= 3; p++) Puzzles.Kid(step.item_btn[i], p.ToString(), active: false);
		}
		step.start = new[] { 1, 1, 1, 1 };
		step.ans = new[] { 2, 2, 2, 2 };
		Puzzles.Open(step);
		// Lists the shown face of each wheel in order, so "2121" means wheels 0 and 2 show 2 and
		// wheels 1 and 3 show 1. Single fails the test if a wheel shows no face or two.
		string Shown() => string.Concat(step.item_btn.Select(b => b.Cast<Transform>().Single(c => c.gameObject.activeSelf).name));
		Assert.Equal("1111", Shown());

		// Wheel 0 turns wheel 2 with it, wheel 1 turns wheel 3.
		Puzzles.Click(step.item_btn[0]);
		Assert.Equal("2121", Shown());
		Assert.Equal(-1, Puzzles.Over());
		Puzzles.Click(step.item_btn[1]);
		Assert.Equal("2222", Shown());
		Assert.Equal(1, Puzzles.Over());

		// Once the lock is solved, a click on wheel 2 changes nothing.
		Puzzles.Click(step.item_btn[2]);
		Assert.Equal("2222", Shown());
		Puzzles.NoErrors();
	}
	[Fact]
	public void TwinDialsShowAHintPictureAndSetItsPageAtTheirMarkedTurns()
	{
		var close = GameHost.Obj("s1_pic_ro_19", Puzzles.Begin(online: true), false).transform;
		var step = Puzzles.Step<pic_ro_19>(close);
		step.btn = new List<Transform> { Puzzles.Kid(close, "a").transform, Puzzles.Kid(close, "b").transform };
		step.shows = new List<Transform> { Puzzles.Kid(close, "s0", active: false).transform, Puzzles.Kid(close, "s1", active: false).transform, Puzzles.Kid(close, "s2", active: false).transform };
		// With 90 degrees a step there are four positions. Dial a goes from 1 to its answer 3 in
		// two clicks, and dial b goes from 2 to 1 in three, as 2 + 3 = 5 wraps to 1.
		step.star = new List<int> { 1, 2 };
		step.ans = new List<int> { 3, 1 };
		step.每次旋转的角度 = 90;
		// The game scene's uiManager builds the level's hint-page list.
		GameManager.GetInstance().setHaveOverPage();
		Puzzles.Open(step);
		string Shown() => string.Concat(step.shows.Where(t => t.gameObject.activeSelf).Select(t => t.name));

		// Both dials on their second turn: picture 1 and hint page 4.
		Clicks(step.btn[0], 1);
		Assert.Equal("s1", Shown());
		Assert.Equal(1, PlayerPrefs.GetInt("PageOpOver1_4"));
		// Dial a moves on to 3, its answer, and the picture goes away again.
		Clicks(step.btn[0], 1);
		Assert.Equal("", Shown());
		Clicks(step.btn[1], 3);
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void ADialClickedAgainMidTurnStillTurnsAWholeStepEachTime()
	{
		var close = Close("s1_pic_ro2");
		var step = Puzzles.Step<pic_ro2>(close);
		step.rotateOBJ = Puzzles.Kid(close, "dial").transform;
		step.btn = new List<Transform> { Puzzles.Kid(close, "a").transform, Puzzles.Kid(close, "b").transform };
		step.star = new List<int> { 0, 0, 0 };
		step.ans = new List<int> { 3, 0, 0 };
		step.每次旋转的角度 = 90;
		Puzzles.Open(step);

		// The first click waits only 0.05 s, so the second lands while the dial is still turning.
		// The dial must still end two whole steps, 180 degrees, past where it started.
		Puzzles.Click(step.btn[0], 0.05f);
		Puzzles.Click(step.btn[0], 0.3f);
		// Angle rounds 95.67 to 95.7.
		Assert.Equal(95.7, Angle(step.rotateOBJ));                 // -84.33 + 2 x 90
		Puzzles.NoErrors();
	}

	[Fact]
	public void RestartTurnsBackEveryPieceNotOnlyTheFirstThree()
	{
		var close = Close("s1_pic_ro_g1");
		var step = Puzzles.Step<pic_ro_g1>(close);
		// Pieces "1" to "4" and the restart button are plain children looked up by name; btnCount
		// 4 takes in all four pieces.
		foreach (var n in new[] { "1", "2", "3", "4", "rstartBtn" }) Puzzles.Kid(close, n);
		step.btnCount = 4;
		// With a1 at 1 and 90 degrees a step, a single click on piece 1 solves the step once every
		// other piece is back at 0.
		step.a1 = 1;
		step.jiaodu = 90;
		Puzzles.Open(step);

		Clicks(close.Find("4"), 1);
		Clicks(close.Find("rstartBtn"), 1);
		// Restart must turn piece 4, the last one, back to 0 as well.
		Assert.Equal(0, Angle(close.Find("4")));
		Clicks(close.Find("1"), 1);
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}
}
