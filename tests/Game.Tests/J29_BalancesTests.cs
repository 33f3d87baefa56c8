/*
 * Drives two balance mini-games through the MiniGameKit helpers. Each test builds the scene
 * objects by name, attaches the component with its fields wired, then clicks and advances time
 * through UnityHost and checks what is shown, the beam's tilt and the bag. The TianPing test
 * selects the counterweight item before clicking the pan, and only a total that matches it
 * completes the trade. BalanceController reads HasItem when a weight is clicked, so changing it
 * between clicks changes which pan hint appears.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiniGameKit;

/// <summary>J29: balances (TianPing, WeightScript with BalanceController).</summary>
public class J29_BalancesTests
{
	[Fact]
	public void BalancingACounterweightWithWeightsTradesItForItsMarkedOne()
	{
		var root = StartInGameScene(level: 1, scene: 1);
		var box = Obj("tianping", root, false);
		var stack = Enumerable.Range(1, 10).Select(i => Obj("fm" + i, box.transform, false, true).transform).ToArray();
		var pg = Obj("pg", box.transform);
		var weights = Enumerable.Range(1, 4).Select(i => Obj("w" + i, box.transform, true, true).transform).ToArray();
		var backs = Enumerable.Range(1, 4).Select(i => Obj("wb" + i, box.transform, false, true).transform).ToArray();
		var items = Enumerable.Range(1, 4).Select(i => Obj("item" + i, box.transform, false, true).transform).ToArray();
		var tp = Add<TianPing>(box, c =>
		{
			c.fmgtras = stack; c.pg = pg.transform; c.fmaBtns = weights; c.fmaBackBtns = backs;
			c.item1 = items[0]; c.item2 = items[1]; c.item3 = items[2]; c.item4 = items[3];
		});
		var pan = Button("pan", box.transform, tp.FmClick);
		// g copies the index on each pass so every listener keeps its own weight number 1 to 4;
		// capturing i itself would hand the final value 4 to every lambda, which then passes 5.
		for (int i = 0; i < 4; i++) { int g = i + 1; Button("add" + g, weights[i], () => tp.FaMaClick(g)); Button("back" + g, backs[i], () => tp.FaMaBackClick(g)); }

		Select("s1_fmhei");
		// With s1_fmhei selected, six pan clicks stand for a counterweight of 6.
		for (int i = 0; i < 6; i++) UnityHost.Click(pan);
		Assert.True(stack[5].gameObject.activeSelf && !stack[4].gameObject.activeSelf);
		Assert.Equal(new Color(0.1f, 0.1f, 0.1f), stack[0].GetComponent<Image>().color);
		UnityHost.Click(weights[0].Find("add1").gameObject);
		UnityHost.Click(weights[3].Find("add4").gameObject);       // weight 4 weighs 3
		UnityHost.Run(0.6f);
		// Weights 1 and 4 add up to 1 + 3 = 4 against 6, so the beam is expected at 6 - 4 = 2
		// degrees.
		Assert.Equal(2f, pg.transform.eulerAngles.z, 1);            // the beam tilts by the difference
		// Taking weight 1 back and adding weight 2 gives 2 + 3 = 5, still one short of 6, so the
		// trade has not happened yet.
		UnityHost.Click(backs[0].Find("back1").gameObject);
		UnityHost.Click(weights[1].Find("add2").gameObject);
		Assert.False(InBag("s1_fmhei1"));
		UnityHost.Click(weights[0].Find("add1").gameObject);        // 6 against 2 + 3 + 1
		UnityHost.Run(1.1f);
		Assert.True(InBag("s1_fmhei1"));
		Assert.False(InBag("s1_fmhei"));
		Assert.True(weights.All(w => w.gameObject.activeSelf) && !stack[5].gameObject.activeSelf);   // the scale is reset
		GameHost.NoErrors();
	}

	[Fact]
	public void ChoosingAWeightMarksItAndShowsTheEmptyPanHintOnlyWithoutAnItem()
	{
		var root = Start(level: 3, scene: 1);
		var scale = Obj("scale", root, false);
		var pans = Obj("pans", scale.transform);
		var hint = Obj("hint", Obj("left", pans.transform).transform, false);
		var put = Obj("put", Obj("right", pans.transform).transform, false);
		var rack = Obj("weights", scale.transform);
		Obj("a", scale.transform); Obj("b", scale.transform);
		var tip = Obj("tip", scale.transform);
		var ws = Enumerable.Range(0, 3).Select(i =>
		{
			var w = Obj("w" + i, rack.transform, true, true);
			// The mark is each weight's first child, which the asserts reach with GetChild(0).
			Obj("mark", w.transform, false);
			return w.AddComponent<WeightScript>();
		}).ToArray();
		var balance = Add<BalanceController>(scale, c => c.HasItem = true);
		UnityHost.Click(ws[2].gameObject);
		Assert.True(ws[2].transform.GetChild(0).gameObject.activeSelf && put.activeSelf);
		Assert.False(hint.activeSelf || tip.activeSelf);
		balance.HasItem = false;
		UnityHost.Click(ws[1].gameObject);
		// Choosing a second weight clears the first one's mark, so only one weight is marked at a
		// time.
		Assert.False(ws[2].transform.GetChild(0).gameObject.activeSelf);
		Assert.True(ws[1].transform.GetChild(0).gameObject.activeSelf && hint.activeSelf);
		ws[1].PutWeight();
		Assert.False(ws[1].gameObject.activeSelf);
		GameHost.NoErrors();
	}
}
