/*
 * Checks steps that take the selected bag item when their spot is clicked: a wrong item shows a
 * tip, the right one is shown on the spot, taken from the bag, saved and restored after a restart.
 * Level.Hold puts an item in the bag and selects it, and some steps delay completion until a
 * flying item arrives. Completion is read through GetOverGuiZi as in the other step tests.
 */
using UnityEngine;
using Xunit;

/// <summary>J12: using a bag item on a spot (putItem_op and its family).</summary>
public class J12_UseItemTests
{
	/// <summary>
	/// extra is added to the end of the putItem_op line, so tests can switch on fields such as
	/// keeping the item or the flight.
	/// </summary>
	static string CloseUp(string extra = "") => @"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + lock
    : putItem_op useItems=[g2_key] CallOverMethodString=4 saveOpenInfoKey=g2_s1_lock DefaultValue=true noNothingToPutOBJ=@s1_guizi1/lock/tip " + extra + @"
    + click
      : Image
    + itemRoot
      - g2_key
        : Image
    - tip
";

	[Fact]
	public void TheRightItemIsShownConsumedSavedAndRestored()
	{
		string data = Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(CloseUp());
		Level.Hold("g2_rope");
		// The rope is not in useItems, so the click shows the tip and leaves the key hidden.
		UnityHost.Click(closeUp.Find("lock/click").gameObject);
		Assert.True(closeUp.Find("lock/tip").gameObject.activeSelf);
		Assert.False(closeUp.Find("lock/itemRoot/g2_key").gameObject.activeSelf);

		Level.Hold("g2_key");
		UnityHost.Click(closeUp.Find("lock/click").gameObject);
		Assert.True(closeUp.Find("lock/itemRoot/g2_key").gameObject.activeSelf);
		Assert.Equal(new[] { "g2_rope", "item", "item", "item", "item" }, Level.Bag);
		Assert.Null(gameSceneManager.instance.GetSelectOBJ());
		// The put state is saved under the item name followed by saveOpenInfoKey, here "g2_key"
		// plus "g2_s1_lock".
		Assert.True(SQLManager.GetInstance().GetPutItemState("g2_keyg2_s1_lock", 2, 1));
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 4));
		Assert.Empty(UnityHost.Errors);

		Level.Start(2, 1, data);
		Level.Scene1(Level.ScenePlan);
		closeUp = Level.Open(CloseUp());
		Assert.True(closeUp.Find("lock/itemRoot/g2_key").gameObject.activeSelf);
		Assert.Equal(new[] { "g2_rope", "item", "item", "item", "item" }, Level.Bag);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void AKeptItemStaysInTheBagAndAFlownItemCompletesOnArrival()
	{
		Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		// With 不销毁道具 the key stays in the bag, and with putFlyAnim the spot shows it only after
		// the flight.
		var closeUp = Level.Open(CloseUp("不销毁道具=true putFlyAnim=true"));
		Level.Hold("g2_key");
		UnityHost.Click(closeUp.Find("lock/click").gameObject);
		Assert.Equal(new[] { "g2_key", "item", "item", "item", "item" }, Level.Bag);
		Assert.Null(gameSceneManager.instance.GetSelectOBJ());
		Assert.False(closeUp.Find("lock/itemRoot/g2_key").gameObject.activeSelf);
		// After one second the key has arrived, is shown and index 4 is done.
		UnityHost.Run(1);
		Assert.True(closeUp.Find("lock/itemRoot/g2_key").gameObject.activeSelf);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 4));

		// Once done, the spot takes nothing more.
		uiManager.instance.selectItem(Level.Slots.Find("g2_key"));
		UnityHost.Click(closeUp.Find("lock/click").gameObject);
		Assert.Equal("g2_key", gameSceneManager.instance.GetSelectOBJ().name);
		Assert.Empty(UnityHost.Errors);
	}
	[Fact]
	public void TheGirlTakesHerToysAndTheCarCompletes()
	{
		const string plan = @"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + girl
    : g7_toGirl btn=@s1_guizi1/girl/btn itemRoot=@s1_guizi1/girl/toys nothingToPutOpen=@s1_guizi1/girl/hint CallOverMethodString=2
    + btn
      : Image
    + toys
      - g7_sun
        : Image
      - g7_car
        : Image
    - hint
";
		string data = Level.Start(7);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(plan);
		// A key the girl does not take turns on the hint; each toy she does take is shown under
		// toys.
		Level.Hold("g2_key");
		UnityHost.Click(closeUp.Find("girl/btn").gameObject);
		Assert.True(closeUp.Find("girl/hint").gameObject.activeSelf);
		Level.Hold("g7_sun");
		UnityHost.Click(closeUp.Find("girl/btn").gameObject);
		UnityHost.Run(1);
		Assert.True(closeUp.Find("girl/toys/g7_sun").gameObject.activeSelf);
		// Only the sun has been given, so index 2 waits for the car.
		Assert.True(SQLManager.GetInstance().GetOverGuiZi(7, 1, 2) < 1);
		Level.Hold("g7_car");
		UnityHost.Click(closeUp.Find("girl/btn").gameObject);
		UnityHost.Run(1);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(7, 1, 2));
		// Both toys were taken, so the bag holds only the key from the first try.
		Assert.Equal(new[] { "g2_key", "item", "item", "item", "item" }, Level.Bag);
		Assert.Empty(UnityHost.Errors);

		Level.Start(7, 1, data);
		Level.Scene1(Level.ScenePlan);
		closeUp = Level.Open(plan);
		Assert.True(closeUp.Find("girl/toys/g7_sun").gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheClothesAreWornOnceAndTheViewWaitsForThem()
	{
		Level.Start(6);
		Level.Scene1(Level.ScenePlan);
		// Both listed items are put in the bag before the view opens.
		gameSceneManager.instance.getItem(null, "g2_key");
		gameSceneManager.instance.getItem(null, "g2_rope");
		var closeUp = Level.Open(@"
- s1_guizi2
  : Image
  : g6_wearCloth itemsList=[g2_key;g2_rope] CallOverMethodString=3
");
		// After 1.5 seconds both items are used and the view is still open; by 3 seconds it has
		// closed and index 3 is done.
		UnityHost.Run(1.5f);
		Assert.True(closeUp.gameObject.activeSelf);                  // the items fly in and are used once
		Assert.Equal(new[] { "item", "item", "item", "item", "item" }, Level.Bag);
		UnityHost.Run(1.5f);
		Assert.False(closeUp.gameObject.activeSelf);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(6, 1, 3));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void ASpotOpensOnArrivalOrAtOnceAndThenTakesNoMore()
	{
		Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(@"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + cup
    : putItem_op_g2_s1_guizi4 useItems=[g2_s1_lianbei1] 完成后要打开的物体列表=[@s1_guizi1/cup/a] GetItem1=@s1_guizi1/cup/a CallOverMethodString=3
    + click
      : Image
    - a
  + bin
    : putItem_op_Event_s1_zz1_2 useItems=[g2_s10_300Can;g2_s10_300Shampoo] putFlyAnim=true 完成后要打开的物体列表=[@s1_guizi1/bin/a] item1=@s1_guizi1/bin/a item2=@s1_guizi1/bin/b
    + click
      : Image
    - a
    - b
");
		// Without the flight the cup opens at once.
		Level.Hold("g2_s1_lianbei1");
		// The cup has no putFlyAnim, so a is on and index 3 is done right after the click.
		UnityHost.Click(closeUp.Find("cup/click").gameObject);
		Assert.True(closeUp.Find("cup/a").gameObject.activeSelf);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 3));

		Level.Hold("g2_s10_300Can");
		UnityHost.Click(closeUp.Find("bin/click").gameObject);
		UnityHost.Run(1);
		// The bin is done once the can arrives, so the shampoo click is ignored: the shampoo stays
		// in the bag and b stays off.
		Level.Hold("g2_s10_300Shampoo");
		UnityHost.Click(closeUp.Find("bin/click").gameObject);
		UnityHost.Run(1);
		Assert.True(closeUp.Find("bin/a").gameObject.activeSelf);
		Assert.False(closeUp.Find("bin/b").gameObject.activeSelf);
		Assert.Equal(new[] { "g2_s10_300Shampoo", "item", "item", "item", "item" }, Level.Bag);
		Assert.Empty(UnityHost.Errors);
	}
}
