/*
 * Checks the hidden-object search, where items are found one group at a time in list order and a
 * side bar shows the next item of each group. Progress is saved and comes back after a restart.
 * Each finished group adds its last item's name with "GC" appended to the bag, and the step
 * completes only when every group is done.
 */
using UnityEngine;
using Xunit;

/// <summary>J15: the hidden-object search (FindItem) and its side bar.</summary>
public class J15_HiddenObjectTests
{
	const string CloseUp = @"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + find
    : FindItem itemList1=[g2_coin;g2_gear] itemList2=[g2_key] items=[@s1_guizi1/find/g2_coin;@s1_guizi1/find/g2_gear;@s1_guizi1/find/g2_key] save=a CallOverMethodString=7
    + g2_coin
      : Image
    + g2_gear
      : Image
    + g2_key
      : Image
";

	/// <summary>
	/// The side bar in the UI panel, with one child for each group's next item.
	/// </summary>
	static Transform Bar => GameObject.Find("Canvas_ui/Root/uiPanel/FindRoot/root").transform;

	[Fact]
	public void GroupsAreFoundInOrderAndTheirFinalItemsGranted()
	{
		string data = Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(CloseUp);
		// Group one's next item is the coin and group two's is the key.
		Assert.Equal("g2_coin", Bar.GetChild(0).name);
		Assert.Equal("g2_key", Bar.GetChild(1).name);

		// Only the next item of a group counts.
		UnityHost.Click(closeUp.Find("find/g2_gear").gameObject);
		Assert.True(closeUp.Find("find/g2_gear").gameObject.activeSelf);
		UnityHost.Click(closeUp.Find("find/g2_coin").gameObject);
		Assert.False(closeUp.Find("find/g2_coin").gameObject.activeSelf);
		// With the coin found, group one's next item on the bar is the gear.
		Assert.Equal("g2_gear", Bar.GetChild(0).name);
		Assert.Empty(UnityHost.Errors);

		// Progress survives a restart.
		Level.Start(2, 1, data);
		Level.Scene1(Level.ScenePlan);
		closeUp = Level.Open(CloseUp);
		Assert.False(closeUp.Find("find/g2_coin").gameObject.activeSelf);
		Assert.Equal("g2_gear", Bar.GetChild(0).name);

		UnityHost.Click(closeUp.Find("find/g2_key").gameObject);
		UnityHost.Run(1.5f);
		// Only group two is finished after the key, so index 7 is still open.
		Assert.True(SQLManager.GetInstance().GetOverGuiZi(2, 1, 7) < 1);
		UnityHost.Click(closeUp.Find("find/g2_gear").gameObject);
		UnityHost.Run(2.5f);
		// Both groups are finished, so g2_gearGC and g2_keyGC are in the bag and index 7 is done.
		Assert.Equal(new[] { "g2_gearGC", "g2_keyGC", "item", "item", "item" }, Level.Bag);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 7));
		Assert.Empty(UnityHost.Errors);
	}
}
