using UnityEngine;
using Xunit;

/// <summary>J6: PlayerPrefs save and per-level wipe (GameInfoDataManager).</summary>
public class J06_PrefsWipeTests
{
	[Fact]
	public void LevelWipeRemovesEveryKeyOfThatLevelAndKeepsTheOthers()
	{
		GameHost.Fresh();
		ad_SQL.GetInstance();
		var gim = GameInfoDataManager.GetInstance();
		foreach (int level in new[] { 2, 3 })
		{
			GameManager.cur_level = level;
			// Names listed before a name that is a part of them (Box after BoxLid …).
			gim.ChangePutItemState("BoxLid", 3, true);
			gim.ChangeGuiZiState("g12", 2, true);
			gim.ChangeGetItemState("coin2", true);
			gim.ChangeOPState("op12", true);
			gim.ChangePutItemState("Box", 3, true);
			gim.ChangePutItemState("Lamp", 1, false);
			gim.ChangeGuiZiState("g1", 2, true);
			gim.ChangeGetItemState("coin", true);
			gim.ChangeOPState("op1", true);
			gim.saveInventory("rope");
			gim.saveDontDestoryInventory("ring");
			PlayerPrefs.SetInt("PageOpOver" + level + "_2", 1);
		}
		GameManager.cur_level = 3;
		Assert.True(gim.GetPutItemState("Box", 3, 2));
		Assert.False(gim.GetPutItemState("Lamp", 1, 2));
		Assert.True(gim.GetGuiZiState("g1", 2, 2));

		gim.deleLevelData(2);
		foreach (var key in new[] { "L2PutItemState_3Box", "L2PutItemState_1Lamp", "AllPutItemName32", "L22g1", "GuiziState22",
			"L2GetItemState_coin", "AllGetItemName2", "L2OPop1", "allOPState2", "Inventory2", "DontDestoryInventory2", "PageOpOver2_2" })
			Assert.False(PlayerPrefs.HasKey(key), key);
		Assert.False(gim.GetPutItemState("Box", 3, 2));
		Assert.True(gim.GetPutItemState("Box", 3, 3));
		Assert.True(gim.GetGuiZiState("g1", 2, 3));
		Assert.True(gim.GetOPState("op1", false, 3));
		Assert.Equal("ring", gim.GetAllDontDestoryInventory());
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void StateRulesForUnlistedAndCarriedItems()
	{
		GameHost.Fresh();
		var gim = GameInfoDataManager.GetInstance();
		GameManager.cur_level = 4;
		// A state never saved falls back to the default; a saved false stays false.
		Assert.True(gim.GetOPState("op", true));
		gim.ChangeOPState("op", false);
		Assert.False(gim.GetOPState("op", true));
		// Only true is written for a picked item.
		gim.ChangeGetItemState("key", true);
		gim.ChangeGetItemState("key", false);
		Assert.True(gim.GetGetItemState("key"));
		// A carried item is used from the first level that holds it.
		gim.saveDontDestoryInventory("ring", 2);
		gim.saveDontDestoryInventory("ring", 5);
		Assert.True(gim.useDontDestoryInventory("ring"));
		Assert.Equal("", gim.GetDontDestoryInventory(2));
		Assert.Equal("ring", gim.GetDontDestoryInventory(5));
		gim.saveInventory("a");
		gim.saveInventory("b");
		Assert.True(gim.useInventory("a"));
		Assert.False(gim.useInventory("a"));
		Assert.Equal("b", gim.GetInventory());
	}
}
