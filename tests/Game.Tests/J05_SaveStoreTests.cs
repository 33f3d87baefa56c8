/*
 * Writes saves through SQLManager and SQLiteTT, then checks them in two ways: by reading the
 * database file in the data folder directly, and by reopening the store with GameHost.Fresh(data).
 * Each test calls ad_SQL.GetInstance ahead of SQLManager. GameManager.cur_level gives the level
 * for item writes that are made without one.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J5: the save store (SQLiter/SQLiteTT, SQLManager) on a real database file.</summary>
public class J05_SaveStoreTests
{
	/// <summary>The rows of one table, read straight from the database file.</summary>
	static List<string> Rows(string data, string table)
	{
		var rows = new List<string>();
		using var c = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(data, "infoBD" + GameManager.GameID + ".db"));
		c.Open();
		using var cmd = c.CreateCommand();
		cmd.CommandText = "SELECT * FROM " + table;
		using var r = cmd.ExecuteReader();
		while (r.Read()) rows.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r.GetValue(i).ToString())));
		return rows;
	}

	[Fact]
	public void SavesWrittenThroughSQLManagerAreInTheFileAndSurviveARestart()
	{
		string data = GameHost.Fresh();
		ad_SQL.GetInstance();
		UnityHost.Step();
		GameManager.cur_level = 2;
		var sql = SQLManager.GetInstance();
		sql.SaveOverGuiZi(2, 3, 1, 5);
		sql.ChangeOPState("door", 2, 1, true);
		sql.SetOtherInfo("note", "it's", 2, 1);
		sql.AddItem("key", 2, 3);
		sql.AddItem("coin");
		// Two names may hold the same value.
		SQLiter.SQLiteTT.Instance.AddData("a", 2, 1, "same");
		SQLiter.SQLiteTT.Instance.AddData("b", 2, 1, "same");
		// UseItem returns false while some remain: 3 keys less 1 leaves 2, as the row key|2|2 read
		// below shows.
		Assert.False(sql.UseItem("key"));
		Assert.Equal(2, sql.GetItemCount("key"));
		// The next command on the shared connection still works after a count.
		sql.AddItem("rope");
		Assert.Equal(1, sql.GetItemCount("rope"));
		Assert.Contains("L23_OverGuiZi1|2|3|L23_OverGuiZi1|5", Rows(data, "OPINFO"));
		Assert.Contains("key|2|2", Rows(data, "infos_inventory"));

		// Passing the same data folder reuses the file, so everything read below is reloaded from
		// disk.
		GameHost.Fresh(data);
		ad_SQL.GetInstance();
		GameManager.cur_level = 2;
		sql = SQLManager.GetInstance();
		Assert.Equal(5, sql.GetOverGuiZi(2, 3, 1));
		Assert.True(sql.GetOPState("door", 2, 1, false));
		Assert.Equal("it's", sql.GetOtherInfo("note", "", 2, 1));
		Assert.Equal(new[] { "coin", "key", "rope" }, sql.GetInventory().Cast<string>().OrderBy(x => x));
		Assert.Equal(2, sql.GetItemCount("key"));
		Assert.Equal("same", SQLiter.SQLiteTT.Instance.GetValue("a"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void LastUseRemovesTheItemAndALevelWipeKeepsOtherLevels()
	{
		string data = GameHost.Fresh();
		ad_SQL.GetInstance();
		var sql = SQLManager.GetInstance();
		GameManager.cur_level = 1;
		sql.AddItem("key");
		// UseItem returns true when the last one goes, and also for an item never added.
		Assert.True(sql.UseItem("key"));
		Assert.Equal(0, sql.GetItemCount("key"));
		Assert.True(sql.UseItem("none"));
		sql.AddItem("lamp");
		sql.ChangeGuiZiState(4, 1, 2, true);
		sql.addCanOpenName("box", 2, 3);
		sql.addDontCanOpenName("box", 2, 3);
		// Adding box to the open list and then to the closed list leaves the open list empty and
		// box in the closed one.
		Assert.Equal("", sql.GetAllCanOpenName(3, 2));
		Assert.Equal("box", sql.GetAllDontCanOpenName(3, 2));
		GameManager.cur_level = 3;
		sql.AddItem("map");

		// DeleAllData(1) drops only level 1's rows: lamp goes while map at level 3 remains, and
		// the closed-list entry stays.
		sql.DeleAllData(1);
		Assert.Equal(-1, sql.GetGuiZiState("4", 1, 2));
		Assert.Equal("box", sql.GetAllDontCanOpenName(3, 2));
		Assert.Equal(new[] { "map|3|1" }, Rows(data, "infos_inventory"));
		// DeleAll empties every table, after which the closed-list lookup returns "-1" and OPINFO
		// has no rows.
		sql.DeleAll();
		Assert.Equal("-1", sql.GetAllDontCanOpenName(3, 2));
		Assert.Empty(Rows(data, "OPINFO"));
		Assert.Empty(UnityHost.Errors);
	}
}
