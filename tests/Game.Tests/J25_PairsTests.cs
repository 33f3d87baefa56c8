/*
 * Tests the pairing puzzles lookSome and LianLianKan with the MiniGameKit helpers Start, Obj, Add
 * and Flag. Each test builds cards under an inactive box, adds the component with its fields set
 * by the given action, and taps cards through UnityHost. It lets time pass for the card animations
 * and then checks which cards stay active, which marks show and whether the completion door opens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiniGameKit;

/// <summary>J25: pairs and memory (lookSome, LianLianKan).</summary>
public class J25_PairsTests
{
	[Fact]
	public void MatchingEveryPairHidesTheCardsAndOpens()
	{
		var root = Start(level: 5, scene: 2);
		var box = Obj("look", root, false);
		var names = new[] { "cat", "dog", "cat", "dog" };
		// btns and shows line up by index: card i of names has the button btns[i] and the picture
		// shows[i].
		var btns = names.Select(n => Obj(n, box.transform, true, true).transform).ToArray();
		var shows = names.Select((n, i) =>
		{
			var s = Obj("show" + i, box.transform);
			Obj("card", s.transform, true, true); Obj("sele", s.transform, false);
			return s.transform;
		}).ToArray();
		var door = Obj("door", root, false);
		// The "3" set here is the flag that Flag(5, 2, 3) reads once every pair is found.
		Add<lookSome>(box, c => { c.btns = btns; c.shows = shows; c.CallOverMethodString = "3"; c.完成后要打开的物体列表 = new[] { door }; });
		// Right after the component is added, the card pictures are hidden at zero scale.
		Assert.Equal(Vector3.zero, shows[0].GetChild(0).localScale);

		UnityHost.Click(btns[1].gameObject);
		UnityHost.Click(btns[1].gameObject);              // the same card never pairs with itself
		Assert.True(btns[1].gameObject.activeSelf);
		UnityHost.Click(btns[0].gameObject);              // cat after dog: no pair, cat is now chosen
		UnityHost.Run(0.3f);
		Assert.True(shows[0].Find("sele").gameObject.activeSelf);
		Assert.False(shows[1].Find("sele").gameObject.activeSelf);
		Assert.Equal(Vector3.one, shows[0].GetChild(0).localScale);
		// Tapping the other cat while a cat is chosen makes a pair, and both buttons go away.
		UnityHost.Click(btns[2].gameObject);
		Assert.False(btns[0].gameObject.activeSelf || btns[2].gameObject.activeSelf);
		Assert.False(door.activeSelf);
		UnityHost.Click(btns[1].gameObject);
		UnityHost.Click(btns[3].gameObject);
		// The last pair opens the door and sets flag 3 for level 5, scene 2.
		Assert.True(door.activeSelf);
		Assert.Equal(1, Flag(5, 2, 3));

		// Opening the close-up again deals the cards anew.
		box.SetActive(false); box.SetActive(true);
		Assert.True(btns.All(b => b.gameObject.activeSelf));
		GameHost.NoErrors();
	}

	[Fact]
	public void LianLianKanPairsTwoCardsOfOneNameAfterTheyHaveBeenShown()
	{
		var root = Start(level: 5, scene: 2);
		var box = Obj("llk", root, false);
		var btns = new[] { "a", "a" }.Select(n =>
		{
			// Two cards share the name "a", and each has a face and a hidden ok mark.
			var b = Obj(n, box.transform, true, true);
			Obj("face", b.transform).AddComponent<RectTransform>(); Obj("ok", b.transform, false);
			return b.transform;
		}).ToArray();
		var door = Obj("door", root, false);
		Add<LianLianKan>(box, c => { c.btns = btns; c.完成后要打开的物体列表 = new[] { door }; });
		UnityHost.Click(btns[0].gameObject);
		UnityHost.Run(2.4f);                               // shown for about 2.2 s, then turned back
		Assert.Equal(Vector3.zero, btns[0].GetChild(0).localScale);
		UnityHost.Click(btns[0].gameObject);
		UnityHost.Run(2.4f);
		Assert.True(btns[0].GetComponent<Image>().raycastTarget);   // a card tapped twice is no pair
		UnityHost.Click(btns[1].gameObject);
		UnityHost.Run(2.4f);
		// A second card of the same name pairs with the first. Both lose raycastTarget, so they
		// take no more taps, and both show ok.
		Assert.True(btns.All(b => !b.GetComponent<Image>().raycastTarget && b.Find("ok").gameObject.activeSelf));
		Assert.True(door.activeSelf);
		UnityHost.Click(btns[0].gameObject);               // a matched card takes no tap
		UnityHost.Run(0.2f);
		Assert.Equal(Vector3.zero, btns[0].GetChild(0).localScale);
		GameHost.NoErrors();
	}
}
