/*
 * Checks combining items in an item view: each listed part is put in turn, a wrong item shows the
 * tip, and once every part is in, the parts leave the bag and overGetItemNameList's item is added.
 * A view opened while nothing is selected closes itself and shows the scene again.
 */
using UnityEngine;
using Xunit;

/// <summary>J14: combining items in an item view (putItem_op_combItem).</summary>
public class J14_CombineTests
{
	const string View = @"
- Event_g2_gear
  : Image
  : Event_guiziContl
  + return
    : Image
  + root
    + comb
      : putItem_op_combItem useItems=g2_gear,g2_coin CallOverMethodString=6 overGetItemNameList=[g2_rope] noNothingToPutOBJ=@Event_g2_gear/root/comb/tip
      + click
        : Image
      + itemRoot
        - g2_gear
          : Image
        - g2_coin
          : Image
      - tip
";

	[Fact]
	public void BothPartsAreConsumedAndTheCombinedItemGranted()
	{
		Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		// The key is added before the gear is held, so it takes the first bag slot.
		gameSceneManager.instance.getItem(null, "g2_key");
		Level.Hold("g2_gear");
		var view = Level.Open(View);
		// The gear selected before opening is placed at once, while the coin slot stays empty.
		Assert.True(view.Find("root/comb/itemRoot/g2_gear").gameObject.activeSelf);
		Assert.False(view.Find("root/comb/itemRoot/g2_coin").gameObject.activeSelf);

		uiManager.instance.selectItem(Level.Slots.Find("g2_key"));
		UnityHost.Click(view.Find("root/comb/click").gameObject);
		// The key is not a part, so the click only shows the tip.
		Assert.True(view.Find("root/comb/tip").gameObject.activeSelf);

		Level.Hold("g2_coin");
		UnityHost.Click(view.Find("root/comb/click").gameObject);
		Assert.True(view.Find("root/comb/itemRoot/g2_coin").gameObject.activeSelf);
		Assert.True(SQLManager.GetInstance().GetPutItemState("g2_coin", 2, 1));
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 6));
		// Gear and coin were both used up and g2_rope was added after the key.
		Assert.Equal(new[] { "g2_key", "g2_rope", "item", "item", "item" }, Level.Bag);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void OpenedWithNothingSelectedTheViewClosesItself()
	{
		Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		var view = Level.Open(View);
		// Within one second the view closes itself and scene1 is on again.
		UnityHost.Run(1);
		Assert.False(view.gameObject.activeSelf);
		Assert.True(Level.PanelRoot.Find("scene1").gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}
}
