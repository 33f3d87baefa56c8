/*
 * Tests the pouring puzzles, which move water between inventory cups, bottles and cans. Each test
 * starts a level with StartInGameScene, works the bag through Select, InBag and
 * gameSceneManager.instance.getItem, and builds the tap, cabinet, sink or tray objects the
 * components expect. It then checks the objects shown and the water recorded through SQLManager or
 * the CanScript and ShampooScript amounts. Each UnityHost.Run wait lets a pour or fill animation
 * finish before the next step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiniGameKit;

/// <summary>J28: pouring (g2_s1_guizi4_lb with putItem_op_g2_s1_guizi4/_1, FillGameController, FillWaterController,
/// clearWaterData, CanScript, ShampooScript, DaoshuiChaTuo).</summary>
public class J28_PouringTests
{
	/// <summary>
	/// A cup's level marks are children w1 to wN, all hidden. GetChild(k) is mark w(k+1), so
	/// GetChild(4) is the fifth mark.
	/// </summary>
	static Transform Cup(string name, Transform parent, int marks)
	{
		var cup = Obj(name, parent, false);
		for (int i = 0; i < marks; i++) Obj("w" + (i + 1), cup.transform, false);
		return cup.transform;
	}

	[Fact]
	public void TapFillsACupAndTheCabinetPoursOneCupIntoTheOther()
	{
		var root = StartInGameScene(level: 2, scene: 1);
		// The tap: a filled cup waits under it to be taken back.
		var tapGo = Obj("tap", root, false);
		Obj("click", tapGo.transform);
		var full1 = Obj("GetItem1", tapGo.transform, false);
		var full2 = Obj("GetItem2", tapGo.transform, false);
		Add<putItem_op_g2_s1_guizi4>(tapGo, c =>
		{
			c.useItems = new[] { "g2_s1_lianbei1", "g2_s1_lianbei2" };
			c.putFlyAnim = true;
			c.GetItem1 = full1; c.GetItem2 = full2;
			c.完成后要打开的物体列表 = new GameObject[1];
		});
		Select("g2_s1_lianbei2");
		UnityHost.Click(tapGo.transform.Find("click").gameObject);
		UnityHost.Run(0.6f);
		Assert.True(full2.activeSelf);
		Assert.False(InBag("g2_s1_lianbei2"));

		// The cabinet: cup 1 (5) stands in it, cup 2 (9, now full) pours into it.
		var cab = Obj("guizi4", root, false);
		// lb1 and lb2 are the cups standing in the cabinet, and sw1 and sw2 are their level marks:
		// five for cup 1 and nine for cup 2.
		var cups = new[] { Cup("lb1", cab.transform, 0), Cup("lb2", cab.transform, 0) };
		var marks = new[] { Cup("sw1", cab.transform, 5), Cup("sw2", cab.transform, 9) };
		var anim1 = Obj("anim1", cab.transform, false);
		var anim2 = Obj("anim2", cab.transform, false);
		var put = Obj("put", cab.transform);
		var get = Obj("get", cab.transform, false, image: true);
		var push = Obj("push", cab.transform);
		var item1 = Obj("item1", cab.transform, false, image: true);
		var item2 = Obj("item2", cab.transform, false, image: true);
		Add<g2_s1_guizi4_lb>(cab, c =>
		{
			c.lianbeis = cups; c.shuiWeis = marks; c.anim1 = anim1; c.anim2 = anim2;
			c.putClick = put.transform; c.GetClick = get.transform; c.pushWaterClick = push.transform;
			c.item1 = item1.transform; c.item2 = item2.transform;
		});
		// Cup 1 goes in first and shows in the cabinet together with its get button.
		Select("g2_s1_lianbei1");
		UnityHost.Click(put);
		UnityHost.Run(0.6f);
		Assert.True(cups[0].gameObject.activeSelf);
		Assert.True(get.activeSelf);
		// Cup 2, filled at the tap earlier, is put back in the bag so that it can be poured.
		gameSceneManager.instance.getItem("g2_s1_lianbei2");
		Select("g2_s1_lianbei2");
		UnityHost.Click(put);
		// Pouring plays anim1, and cup 1 takes 5 of cup 2's 9, leaving 4.
		Assert.True(anim1.activeSelf);
		UnityHost.Run(1.1f);
		Assert.True(marks[0].GetChild(4).gameObject.activeSelf);     // cup 1 full at 5, cup 2 keeps 4

		// Take cup 1 back, stand cup 2 in the cabinet and pour cup 1 into it: 4 + 5 = 9.
		UnityHost.Click(get);
		UnityHost.Run(1.1f);
		Assert.True(InBag("g2_s1_lianbei1"));
		Select("g2_s1_lianbei2");
		UnityHost.Click(put);
		UnityHost.Run(0.6f);
		// Cup 2, now standing in the cabinet, shows its fourth mark: the 4 it kept.
		Assert.True(marks[1].GetChild(3).gameObject.activeSelf);
		Select("g2_s1_lianbei1");
		UnityHost.Click(put);
		Assert.True(anim2.activeSelf);
		UnityHost.Run(1.1f);
		// 4 + 5 = 9, so cup 2's ninth mark shows.
		Assert.True(marks[1].GetChild(8).gameObject.activeSelf);
		// Cup 1 is recorded as holding 0 once it has been poured out.
		Assert.Equal("0", SQLManager.GetInstance().GetOtherInfo("g2_s1_lianbei1", "-", 2, 1));
		GameHost.NoErrors();
	}

	[Fact]
	public void TheTapFillsAndEmptiesJugsAndTheBottlePoursIntoTheCanAsFarAsItHolds()
	{
		var root = StartInGameScene(level: 2, scene: 10);
		var box = Obj("water", root);
		// CanScript and ShampooScript hold the can and bottle amounts, which the test reads
		// through Instance.
		Obj("can", box.transform).AddComponent<CanScript>();
		Obj("bottle", box.transform).AddComponent<ShampooScript>();
		var anims = new[] { "CanFill", "CanPour", "ShampooFill", "ShampooPour" }.Select(n => Obj(n, box.transform, false)).ToArray();
		var slots = Enumerable.Range(1, 4).Select(i => Obj("item" + i, box.transform, false, true).transform).ToArray();
		var back = Obj("return", box.transform);
		var tap = Add<FillWaterController>(Obj("tap", box.transform, false, true), c =>
		{
			c.CanFill = anims[0]; c.CanPour = anims[1]; c.ShampooFill = anims[2]; c.ShampooPour = anims[3];
			c.item1 = slots[0]; c.item2 = slots[1]; c.item3 = slots[2]; c.item4 = slots[3]; c.returnBtn = back;
		});
		var canSpot = Obj("canSpot", box.transform, false, true);
		// The spot's sprite starts named as the empty can and is renamed to the full can before
		// the last use.
		canSpot.GetComponent<Image>().sprite = new Sprite { name = "g2_s10_EmptyCan" };
		var pourIn = Add<FillGameController>(canSpot, c =>
		{
			c.CanFill = anims[0]; c.ShampooFill = anims[2]; c.Return = back; c.item1 = slots[0]; c.item2 = slots[1];
		});
		Button("fillBtn", box.transform, tap.Fill); Button("pourBtn", box.transform, tap.Pour);
		canSpot.AddComponent<Button>().onClick.AddListener(pourIn.Fill);
		// Both amounts are set to 200 so that the next assertion shows that adding the two
		// clearWaterData components zeroes them.
		CanScript.Instance.CurrentAmount = 200; ShampooScript.Instance.CurrentAmount = 200;
		foreach (var n in new[] { 1, 2 }) Add<clearWaterData>(Obj("clear" + n, box.transform, false), c => c.itemName = n);
		Assert.Equal(0, CanScript.Instance.CurrentAmount + ShampooScript.Instance.CurrentAmount);
		// Selects an item, taps a button or spot, and waits 3.5 s for the animation.
		void Use(string item, string button) { Select(item); UnityHost.Click(box.transform.Find(button).gameObject); UnityHost.Run(3.5f); }

		Use("g2_s10_EmptyShampooBottle", "fillBtn");
		// Filling the empty bottle gives 900 and swaps it for the full bottle in the bag.
		Assert.Equal(900, ShampooScript.Instance.CurrentAmount);
		Assert.True(InBag("g2_s10_FullShampooBottle") && !InBag("g2_s10_EmptyShampooBottle"));
		Assert.True(back.activeSelf);
		gameSceneManager.instance.getItem("g2_s10_EmptyCan");
		Use("g2_s10_FullShampooBottle", "canSpot");
		// Of the bottle's 900, 500 go into the can and 400 stay in the bottle.
		Assert.Equal((500, 400), (CanScript.Instance.CurrentAmount, ShampooScript.Instance.CurrentAmount));
		Assert.True(InBag("g2_s10_FullCan") && InBag("g2_s10_HalfShampooBottle") && !InBag("g2_s10_EmptyCan"));
		Use("g2_s10_FullCan", "pourBtn");
		// The tap's pour button empties the full can.
		Assert.Equal(0, CanScript.Instance.CurrentAmount);
		Use("g2_s10_HalfShampooBottle", "canSpot");
		// All 400 left in the bottle fit in the empty can.
		Assert.Equal((400, 0), (CanScript.Instance.CurrentAmount, ShampooScript.Instance.CurrentAmount));
		Assert.True(InBag("g2_s10_HalfCan") && InBag("g2_s10_EmptyShampooBottle"));
		Use("g2_s10_HalfCan", "fillBtn");                         // a can already part full is topped up
		// The tap tops the can up from 400 to 500.
		Assert.Equal(500, CanScript.Instance.CurrentAmount);
		canSpot.GetComponent<Image>().sprite = new Sprite { name = "g2_s10_FullCan" };
		Use("g2_s10_EmptyShampooBottle", "canSpot");               // a full can takes nothing and the view can be left
		Assert.True(back.activeSelf);
		GameHost.NoErrors();
	}

	[Fact]
	public void TheSinkEmptiesAFilledCupOnlyAndTheTapThenTakesItAgain()
	{
		var root = StartInGameScene(level: 2, scene: 1);
		// Builds a spot like the tap above: a click child, two hidden GetItem objects and a
		// one-slot finish list. set fills the fields that belong to each type.
		GameObject Spot<T>(string name, System.Action<T, GameObject, GameObject> set) where T : baseGuizi
		{
			var go = Obj(name, root, false);
			Obj("click", go.transform);
			var got1 = Obj("GetItem1", go.transform, false); var got2 = Obj("GetItem2", go.transform, false);
			Add<T>(go, c => { set(c, got1, got2); c.完成后要打开的物体列表 = new GameObject[1]; });
			return go;
		}
		var tap = Spot<putItem_op_g2_s1_guizi4>("tap", (c, a, b) => { c.useItems = new[] { "g2_s1_lianbei1", "g2_s1_lianbei2" }; c.putFlyAnim = true; c.GetItem1 = a; c.GetItem2 = b; });
		var sink = Spot<putItem_op_g2_s1_guizi4_1>("sink", (c, a, b) => { c.useItems = new[] { "g2_s1_lianbei1", "g2_s1_lianbei2" }; c.putFlyAnim = true; c.GetItem1 = a; c.GetItem2 = b; });
		// Reads a cup's recorded water as a string, where "9" means full.
		string Water(string cup) => SQLManager.GetInstance().GetOtherInfo(cup, "0", 2, 1);
		void Use(string item, GameObject spot) { Select(item); UnityHost.Click(spot.transform.Find("click").gameObject); UnityHost.Run(0.6f); }

		Use("g2_s1_lianbei2", sink);                                   // an empty cup: the sink does nothing
		Assert.True(InBag("g2_s1_lianbei2"));
		Assert.False(sink.transform.Find("GetItem2").gameObject.activeSelf);
		Use("g2_s1_lianbei2", tap);
		// The tap fills cup 2 to 9 and keeps it.
		Assert.Equal("9", Water("g2_s1_lianbei2"));
		gameSceneManager.instance.getItem("g2_s1_lianbei2");           // taken back full
		Use("g2_s1_lianbei2", tap);                                    // a full cup is not filled twice
		Assert.True(InBag("g2_s1_lianbei2"));
		Use("g2_s1_lianbei2", sink);
		// The sink empties cup 2 to 0 and holds it at GetItem2.
		Assert.Equal("0", Water("g2_s1_lianbei2"));
		Assert.False(InBag("g2_s1_lianbei2"));
		Assert.True(sink.transform.Find("GetItem2").gameObject.activeSelf);
		gameSceneManager.instance.getItem("g2_s1_lianbei2");
		Use("g2_s1_lianbei2", tap);                                    // emptied, the tap fills it again
		Assert.Equal("9", Water("g2_s1_lianbei2"));
		Assert.False(InBag("g2_s1_lianbei2"));
		GameHost.NoErrors();
	}

	[Fact]
	public void TheTeapotOpensTheTrayOnlyForTheExactPoursAndAReopenStartsAgain()
	{
		var root = StartInGameScene(level: 2, scene: 3);
		var box = Obj("chatuo", root, false);
		var anis = Enumerable.Range(0, 4).Select(i => Obj("ani" + i, box.transform)).ToArray();
		var door = Obj("door", root, false);
		// bs is given as four zeros, and anis are the pour animations, one per cup.
		var game = Add<DaoshuiChaTuo>(box, c => { c.bs = new int[4]; c.anis = anis; c.完成后要打开的物体列表 = new[] { door }; });
		Assert.DoesNotContain(anis, a => a.activeSelf);
		// Each button calls Click with its own cup index, since every Select call gets its own i.
		var cups = Enumerable.Range(0, 4).Select(i => Button("cup" + i, box.transform, () => game.Click(i))).ToArray();
		// Each pour waits 1.05 s, long enough for its animation to end.
		void Pour(params int[] order) { foreach (int i in order) { UnityHost.Click(cups[i]); UnityHost.Run(1.05f); } }

		Pour(1);                                                        // nothing in hand
		Select("g2_s1_lianbei1");
		Pour(1);                                                        // not the teapot
		Assert.False(anis[1].activeSelf);
		Select("s1_chahu");
		Pour(3, 3, 0, 1, 1, 2, 0, 3);                                   // cup 0 poured twice: wrong
		Assert.True(anis[3].activeSelf);
		Assert.False(door.activeSelf);
		box.SetActive(false); box.SetActive(true);                      // leaving and coming back starts again
		Assert.DoesNotContain(anis, a => a.activeSelf);
		UnityHost.Click(cups[3]);                                       // a second tap within the pour counts once
		// Counting the early tap once, this run plus the last pour makes seven pours: cup 3 three
		// times, cup 1 twice, and cups 0 and 2 once.
		Pour(3, 0, 1, 1, 2, 3);
		Assert.False(door.activeSelf);
		// The seventh pour completes the counts and opens the door.
		Pour(3);
		Assert.True(door.activeSelf);
		GameHost.NoErrors();
	}
}
