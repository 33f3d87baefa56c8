/*
 * Checks that resetting progress clears every kind of saved state and lands back on the home
 * scene, whether it starts from the home menu's reset button, from a prompt's cancel path or from
 * a reDataOP step inside a level. Progress seeds one value of each kind of saved state and
 * AssertWiped checks them all, so every path is held to the same wipe rule. A reset from the home
 * menu also reloads through the loading scene, giving three recorded scene loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J7: reset progress (reData, restartPanel/ReplaceText_n, reDataOP).</summary>
public class J07_ResetTests
{
	const string Home = "Canvas_ui/Root/homePanel";

	/// <summary>
	/// Seeds gold, current level, two level unlocks, pass and page flags, an event, a bag item and
	/// an OP state, so that a wipe which misses any one kind shows up in AssertWiped.
	/// </summary>
	static void Progress()
	{
		PlayerPrefs.SetInt("goldCount", 30);
		PlayerPrefs.SetInt("curLevel", 3);
		PlayerPrefs.SetInt("levelUnlock2", 1);
		// Level 7's unlock is seeded next to levelUnlock2 so the check after a reset can tell a
		// key that must be deleted from one that must survive.
		PlayerPrefs.SetInt("levelUnlock7", 1);
		PlayerPrefs.SetInt("IsPassOver", 1);
		PlayerPrefs.SetInt("new_showPage3", 4);
		PlayerPrefs.SetInt("PageOpOver3_2", 1);
		GameManager.GetInstance().setEventIsOk("s1_door");
		GameManager.cur_level = 3;
		SQLManager.GetInstance().AddItem("key");
		SQLManager.GetInstance().ChangeOPState("door", 3, 1, true);
	}

	static void AssertWiped()
	{
		// Each key is passed as the assertion message, so a failure names the key that was left
		// behind.
		foreach (var key in new[] { "goldCount", "curLevel", "levelUnlock2", "IsPassOver", "new_showPage3", "PageOpOver3_2", "s1_door", "allEvent" })
			Assert.False(PlayerPrefs.HasKey(key), key);
		// Level 7 keeps its unlock across a reset.
		Assert.Equal(1, GameManager.GetLevelState(7));
		Assert.Empty(SQLManager.GetInstance().GetInventory());
		// The lookup default is false, so the door OP state that Progress saved as true must read
		// back false once it is gone.
		Assert.False(SQLManager.GetInstance().GetOPState("door", 3, 1, false));
	}

	[Fact]
	public void ResetFromHomeWipesTheSaveAndReturnsHome()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		Progress();
		UnityHost.Click(Home + "/root/reData_btn");
		UnityHost.Run(1f);
		// The wipe is checked right after this click, before any time passes, so it must happen on
		// the click itself and not after the panel closes.
		UnityHost.Click(Home + "/reData/root/yes");
		AssertWiped();
		UnityHost.Run(0.5f);
		Assert.Null(GameHost.Find(Home + "/reData"));
		// Waits up to 10 seconds for the reload through the loading scene, which makes three
		// recorded loads: home, loading, home.
		Assert.True(UnityHost.RunUntil(() => UnityHost.LoadedScenes.Count == 3, 10));
		Assert.Equal(new[] { "home", "loading", "home" }, UnityHost.LoadedScenes);
		// The gold label reads "0" because goldCount was deleted before home loaded again.
		Assert.Equal("0", GameHost.Find(Home + "/root/Gold/Text").GetComponent<Text>().text);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void CancelKeepsTheSaveAndAResetStepWipesOnStart()
	{
		GameHost.Fresh(online: true);
		GameHost.Load("home");
		Progress();
		var root = GameHost.Find(Home + "/root");
		// Tries the cancel button of both prompts against the same seeded progress, checking after
		// each one that the gold value of 30 is still saved.
		foreach (var (panel, btn) in new[] { ("reData", "quxiao"), ("reStartGame", "close") })
		{
			// The home root is hidden before each panel opens, so the activeSelf check after the
			// loop shows which prompt turned it back on.
			root.SetActive(false);
			var p = PanelManager.GetInstance().LoadOther("Prefabs/public/" + panel, GameHost.Find(Home).transform);
			// One frame lets the newly loaded prefab run its startup before its button is clicked.
			UnityHost.Step();
			UnityHost.Click(p.transform.Find("root/" + btn).gameObject);
			UnityHost.Run(0.5f);
			// Unity's overloaded equality makes a destroyed object compare equal to null, so this
			// checks that the panel destroyed itself.
			Assert.True(p == null);
			Assert.Equal(30, PlayerPrefs.GetInt("goldCount"));
		}
		// Only the restart prompt brings the home screen back.
		Assert.True(root.activeSelf);
		// Neither cancel loaded a scene, so only the first home load is recorded.
		Assert.Equal(new[] { "home" }, UnityHost.LoadedScenes);

		// A reset step inside a level wipes as soon as it starts.
		GameHost.Obj("reset", GameHost.Find("Canvas_scene/PanelRoot").transform).AddComponent<reDataOP>();
		// A single frame is enough for reDataOP to wipe the save, because AssertWiped runs before
		// any more time passes.
		UnityHost.Step();
		AssertWiped();
		Assert.True(UnityHost.RunUntil(() => UnityHost.LoadedScenes.Count == 3, 10));
		Assert.Equal("home", UnityHost.LoadedScenes.Last());
		Assert.Empty(UnityHost.Errors);
	}
}
