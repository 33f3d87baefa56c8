/*
 * Checks close-up steps that put items in the bag, either when the player clicks them or by
 * themselves on opening, and checks that nothing is given twice across re-enables and restarts.
 * Level.Bag lists the five slots in order, with unfilled slots read as "item". A step completes
 * its index only once every item it lists has been taken.
 */
using UnityEngine;
using Xunit;

/// <summary>J11: picking items up in a close-up (GetItem_op, GetItemopMore).</summary>
public class J11_PickUpTests
{
	/// <summary>
	/// A pick step listing g2_coin then g2_gear, with item1 and item2 to click, completing index 2
	/// and hiding the items of the same name under the scene's getItemRoot.
	/// </summary>
	const string CloseUp = @"
- s1_guizi2
  : Image
  : guiziContl
  + return
    : Image
  + pick
    : GetItem_op GetItemName=[g2_coin;g2_gear] CallOverMethodString=2 itemPathInscene=getItemRoot/
    + item1
      : Image
    + item2
      : Image
    + itemGet1
      : Image
    + itemGet2
      : Image
";

	[Fact]
	public void PickingEveryItemFillsTheBagHidesTheSceneTwinAndCompletes()
	{
		string data = Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(CloseUp);
		// One second and a bit lets the pick-up finish before item1, its twin in the scene and the
		// bag are checked.
		UnityHost.Click(closeUp.Find("pick/item1").gameObject);
		UnityHost.Run(1.2f);
		Assert.False(closeUp.Find("pick/item1").gameObject.activeSelf);
		Assert.False(Level.PanelRoot.Find("scene1/getItemRoot/g2_coin").gameObject.activeSelf);
		Assert.Equal(new[] { "g2_coin", "item", "item", "item", "item" }, Level.Bag);
		// Only one of the two items has been taken, so index 2 is still open.
		Assert.True(SQLManager.GetInstance().GetOverGuiZi(2, 1, 2) < 1);

		UnityHost.Click(closeUp.Find("pick/item2").gameObject);
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g2_coin", "g2_gear", "item", "item", "item" }, Level.Bag);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 2));
		Assert.Empty(UnityHost.Errors);

		// After a restart nothing can be picked twice.
		Level.Start(2, 1, data);
		Level.Scene1(Level.ScenePlan);
		Assert.False(Level.PanelRoot.Find("scene1/getItemRoot/g2_coin").gameObject.activeSelf);
		closeUp = Level.Open(CloseUp);
		Assert.False(closeUp.Find("pick/item1").gameObject.activeSelf);
		Assert.False(closeUp.Find("pick/item2").gameObject.activeSelf);
		Assert.Equal(new[] { "g2_coin", "g2_gear", "item", "item", "item" }, Level.Bag);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void AnAutoItemBeforeAnUnassignedOneLeavesTheRestSetUp()
	{
		Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		// AotoGetItems=[true;false] gives the coin on opening, while the gear still waits for its
		// click before index 2 completes.
		var closeUp = Level.Open(CloseUp.Replace("CallOverMethodString=2", "CallOverMethodString=2 AotoGetItems=[true;false]"));
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g2_coin", "item", "item", "item", "item" }, Level.Bag);
		Assert.True(SQLManager.GetInstance().GetOverGuiZi(2, 1, 2) < 1);
		UnityHost.Click(closeUp.Find("pick/item2").gameObject);
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g2_coin", "g2_gear", "item", "item", "item" }, Level.Bag);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 2));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void AnAutoItemOfTheYouqiPickupIsGivenOnce()
	{
		string plan = CloseUp.Replace("GetItem_op GetItemName=[g2_coin;g2_gear]", "GetItem_op_s11_youqi GetItemName=[g2_coin] AotoGetItems=[true]");
		string data = Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(plan);
		UnityHost.Run(1.2f);
		// Turning the close-up off and on again does not give the automatic coin a second time.
		closeUp.gameObject.SetActive(false);
		closeUp.gameObject.SetActive(true);
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g2_coin", "item", "item", "item", "item" }, Level.Bag);

		// Nor again on a later visit.
		Level.Start(2, 1, data);
		Level.Scene1(Level.ScenePlan);
		Level.Open(plan);
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g2_coin", "item", "item", "item", "item" }, Level.Bag);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void GetItemopMoreGivesOneItemOnOpeningAndCompletes()
	{
		Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		// GetItemopMore gives only the first listed item on opening, leaves item2 in place and
		// still completes index 3.
		var closeUp = Level.Open(@"
- s1_guizi2
  : Image
  : guiziContl
  + return
    : Image
  + pick
    : GetItemopMore GetItemName=[g2_coin;g2_gear] CallOverMethodString=3
    + item1
      : Image
    + item2
      : Image
");
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g2_coin", "item", "item", "item", "item" }, Level.Bag);
		Assert.True(closeUp.Find("pick/item2").gameObject.activeSelf);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 3));
		Assert.Empty(UnityHost.Errors);
	}
	[Fact]
	public void TheCoinMachineGivesACoinOnlyWhileNoneIsHeld()
	{
		Level.Start(7);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(@"
- s1_guizi2
  : Image
  : guiziContl
  + return
    : Image
  + machine
    : g7_getcoin coin=@s1_guizi2/machine/coin btn=@s1_guizi2/machine/btn CallOverMethodString=4
    + btn
      : Image
    + coin
      : Image
");
		// A second press while the coin is still held gives nothing; after the coin is used, the
		// next press gives a new one, so the bag again shows one g7_coin.
		UnityHost.Click(closeUp.Find("machine/btn").gameObject);
		UnityHost.Run(1.2f);
		UnityHost.Click(closeUp.Find("machine/btn").gameObject);
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g7_coin", "item", "item", "item", "item" }, Level.Bag);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(7, 1, 4));
		gameSceneManager.instance.useItem("g7_coin");
		UnityHost.Click(closeUp.Find("machine/btn").gameObject);
		UnityHost.Run(1.2f);
		Assert.Equal(new[] { "g7_coin", "item", "item", "item", "item" }, Level.Bag);
		Assert.Empty(UnityHost.Errors);
	}
}
