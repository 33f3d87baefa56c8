/*
 * Tests the tap-in-order locks. Each test builds a lock under a fresh close-up, taps its buttons
 * by name and reads Puzzles.Over(), where 1 means solved and -1 means not yet. Lock<T> serves the
 * locks whose buttons forward clicks through btnClick, while the door, order and lamp locks are
 * wired by hand. Every test ends by checking that nothing logged an error.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J20: tap-in-order locks (click_by_one_by family, g5_mensuo, btnClick): the buttons must be
/// tapped in the answer's order; a wrong tap starts over.</summary>
public class J20_TapInOrderTests
{
	/// <summary>A lock whose buttons sit under "btn", each forwarding its click to the lock (btnClick).</summary>
	static T Lock<T>(string answer, string[] names, System.Action<T, Transform> build = null) where T : baseGuizi
	{
		// The close-up is created inactive, so the answer and the buttons are in place before
		// Puzzles.Open is called.
		var close = GameHost.Obj("s1_lock", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<T>(close);
		var btns = Puzzles.Kid(close, "btn").transform;
		foreach (var n in names) Puzzles.Kid(btns, n).AddComponent<btnClick>();
		// Set by reflection, so T must have a public field named Answerstr, or GetField returns
		// null and this line throws.
		typeof(T).GetField("Answerstr").SetValue(step, answer);
		// The hook runs before opening, so extra children such as the dial lock's reset button
		// already exist when the lock first starts.
		build?.Invoke(step, close);
		Puzzles.Open(step);
		return step;
	}

	/// <summary>A dial's turn in degrees, -180..180, to a tenth.</summary>
	static double Angle(Transform tr) => System.Math.Round(System.Math.IEEERemainder(tr.localEulerAngles.z, 360), 1);

	static void Tap(Component step, params string[] names)
	{
		// Each tap gets 0.3 s of run time before the next.
		foreach (var n in names) Puzzles.Click(step.transform.Find("btn/" + n), 0.3f);
	}

	[Fact]
	public void TappingTheButtonsInTheAnswersOrderOpensIt()
	{
		var step = Lock<click_by_one_by>("3,1,2", new[] { "1", "2", "3" });
		Tap(step, "3", "1", "2");
		Assert.Equal(1, Puzzles.Over());
		Assert.True(Puzzles.DoorOpen(step.transform));
		Puzzles.NoErrors();
	}

	[Fact]
	public void AWrongTapStartsOverAndARefusedStepMustBeTappedAgain()
	{
		var step = Lock<click_by_one_by>("3,1,2", new[] { "1", "2", "3" });
		// 3, 1 are right, 3 is wrong: the next try must start from the first number.
		Tap(step, "3", "1", "3", "1", "2");
		Assert.Equal(-1, Puzzles.Over());

		// The lock is now made to depend on an unfinished step, so even the right order is
		// refused.
		Puzzles.NeedsUndoneStep(step);
		Tap(step, "3", "1", "2");
		Assert.Equal(-1, Puzzles.Over());
		// Marks flag 9 of level 1, scene 1 as done; a lone 2 still fails, and only the whole
		// sequence opens it.
		SQLManager.GetInstance().SaveOverGuiZi(1, 1, 9, 1);
		Tap(step, "2");
		Assert.Equal(-1, Puzzles.Over());
		Tap(step, "3", "1", "2");
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void TheDialLockOpensWithoutAnErrorOnItsFirstEnableAndItsResetButtonStartsOver()
	{
		var step = Lock<click_by_one_by_r_g1>("1,3,3", new[] { "1", "2", "3" }, (s, close) => Puzzles.Kid(close, "rstartBtn"));
		// The first enable found no dials yet; nothing was thrown.
		Puzzles.NoErrors();

		Tap(step, "1", "3");
		// One tap turns dial 3 by 30 degrees; the reset button turns it back to 0.
		Assert.Equal(30, Angle(step.transform.Find("btn/3")));
		Puzzles.Click(step.transform.Find("rstartBtn"), 0.5f);
		Assert.Equal(0, Angle(step.transform.Find("btn/3")));
		// After the reset, a lone 3 fails because the answer starts with 1.
		Tap(step, "3");
		Assert.Equal(-1, Puzzles.Over());

		Tap(step, "1", "3", "3");
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}

	[Fact]
	public void DoorLockButtonsSlideOutInNameOrderAndAWrongOneBringsAllBack()
	{
		var close = GameHost.Obj("s1_mensuo", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<g5_mensuo>(close);
		step.btns = new[] { Puzzles.Kid(close, "1").transform, Puzzles.Kid(close, "2").transform, Puzzles.Kid(close, "3").transform };
		step.startX = new[] { 0f, 50f, 100f };
		step.startY = new[] { 0f, 0f, 0f };
		// endX shares startX, so each button slides straight up from y 0 to 200.
		step.endX = step.startX;
		step.endY = new[] { 200f, 200f, 200f };
		Puzzles.Open(step);

		Puzzles.Click(step.btns[0], 0.7f);
		Assert.False(step.btns[0].gameObject.activeSelf);
		// Button 3 is out of order, so button 1 returns, active, to its start position.
		Puzzles.Click(step.btns[2], 0.7f);
		Assert.True(step.btns[0].gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 0, 0), step.btns[0].localPosition);

		foreach (var b in step.btns) Puzzles.Click(b, 0.7f);
		Assert.False(step.btns[2].gameObject.activeSelf);
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}
	[Fact]
	public void OrderButtonsLightUntilAllAreLitThenTheOrderIsJudged()
	{
		var close = GameHost.Obj("s1_shunxu", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<shunxuAnxia>(close);
		step.btns = new[] { "a", "b", "c" }.Select(n => Puzzles.Kid(close, n).transform).ToArray();
		step.shows = new[] { "la", "lb", "lc" }.Select(n => Puzzles.Kid(close, n).transform).ToArray();
		step.answer = "cab";
		Puzzles.Open(step);
		string Lit() => string.Concat(step.shows.Where(s => s.gameObject.activeSelf).Select(s => s.name));
		Assert.Equal("", Lit());

		// A lit button counts once; the wrong order puts every light out when the last one lights.
		Puzzles.Click(step.btns[2]);
		Puzzles.Click(step.btns[2]);
		Puzzles.Click(step.btns[1]);
		// The second tap on c is ignored, so only b and c are lit.
		Assert.Equal("lblc", Lit());
		// With all three lit, the order c, b, a is judged against "cab" and every light goes out.
		Puzzles.Click(step.btns[0]);
		Assert.Equal("", Lit());
		Assert.Equal(-1, Puzzles.Over());

		Puzzles.Click(step.btns[2]);
		Puzzles.Click(step.btns[0]);
		Puzzles.Click(step.btns[1]);
		Assert.Equal(1, Puzzles.Over());
		Puzzles.NoErrors();
	}
	[Fact]
	public void LampsLightInNameOrderALitOneIsIgnoredAndAWrongOneFadesAllOut()
	{
		var close = GameHost.Obj("s1_dianliang", Puzzles.Begin(), false).transform;
		var step = Puzzles.Step<g11_dianliang>(close);
		var lamps = new[] { "1", "2", "3" }.Select(n => Puzzles.Kid(close, n).AddComponent<UnityEngine.UI.Image>()).ToArray();
		Puzzles.Open(step);
		// A lamp counts as lit only at full alpha.
		string Lit() => string.Concat(lamps.Where(l => l.color.a == 1).Select(l => l.name));

		Puzzles.Click(lamps[0].transform, 0.6f);
		Puzzles.Click(lamps[0].transform, 0.6f);
		Puzzles.Click(lamps[1].transform, 0.6f);
		Assert.Equal("12", Lit());
		Puzzles.Click(lamps[2].transform, 0.6f);
		Assert.Equal(1, Puzzles.Over());

		// Reopened, the lamps are dark again; a lamp out of order puts out those already lit.
		close.gameObject.SetActive(false);
		// Disabling and re-enabling the close-up restarts it with every lamp dark.
		close.gameObject.SetActive(true);
		Assert.Equal("", Lit());
		Puzzles.Click(lamps[0].transform, 0.6f);
		Puzzles.Click(lamps[2].transform, 0.6f);
		Assert.Equal("", Lit());
		Puzzles.NoErrors();
	}
}
