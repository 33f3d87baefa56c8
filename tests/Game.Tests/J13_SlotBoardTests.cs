/*
 * Checks slot boards that save their layout as a string under a key and can hand a placed item
 * back. A placed item is shown in its slot, saved by name and restored after a restart, and taking
 * it back saves "null". PaintingCheck compares the saved strings of three boards, and the muzhuzi
 * and s10OP board types accept only an exact item name.
 */
using UnityEngine;
using Xunit;

/// <summary>J13: slot boards whose layout is saved as a string (putItem_op_canGet, PaintingCheck).</summary>
public class J13_SlotBoardTests
{
	/// <summary>
	/// A one-slot board that takes g2_gear, saves its layout under g2_board, completes index 5 and
	/// shows check when done.
	/// </summary>
	const string CloseUp = @"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + board
    : putItem_op_canGet useItems=g2_gear itemCount=1 saveCanGetPutOpIndex=g2_board CallOverMethodString=5 checkObj=@s1_guizi1/board/check
    + btn
      + 1
        : Image
    + itemRoot
      - 1
        - g2_gear
          : Image
    - check
";

	[Fact]
	public void FirstVisitPlacingSavesTheLayoutCompletesAndTheItemCanBeTakenBack()
	{
		string data = Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(CloseUp);
		Assert.Empty(UnityHost.Errors);
		// On a first visit nothing is saved, so the slot starts empty and hidden.
		Assert.False(closeUp.Find("board/itemRoot/1").gameObject.activeSelf);

		Level.Hold("g2_gear");
		UnityHost.Click(closeUp.Find("board/btn/1").gameObject);
		Assert.True(closeUp.Find("board/itemRoot/1/g2_gear").gameObject.activeSelf);
		Assert.True(closeUp.Find("board/check").gameObject.activeSelf);
		Assert.Equal("g2_gear", SQLManager.GetInstance().GetPutItemState_canGet("g2_board", 2, 1));
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 5));
		// The gear left the bag, so the first slot reads "item" again.
		Assert.Equal("item", Level.Bag[0]);
		Assert.Empty(UnityHost.Errors);

		// After a restart the slot is filled again; a click hands the item back and saves the empty slot.
		Level.Start(2, 1, data);
		Level.Scene1(Level.ScenePlan);
		closeUp = Level.Open(CloseUp);
		Assert.True(closeUp.Find("board/itemRoot/1/g2_gear").gameObject.activeSelf);
		// A click on the filled slot hands the gear back to the bag's first slot and saves the
		// slot as "null".
		UnityHost.Click(closeUp.Find("board/btn/1").gameObject);
		UnityHost.Run(1.2f);
		Assert.False(closeUp.Find("board/itemRoot/1").gameObject.activeSelf);
		Assert.Equal("null", SQLManager.GetInstance().GetPutItemState_canGet("g2_board", 2, 1));
		Assert.Equal("g2_gear", Level.Bag[0]);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void PaintingCheckOpensOnlyWhenAllThreeBoardsHoldTheirPairs()
	{
		Level.Start(1);
		Level.Scene1(Level.ScenePlan);
		Level.Open(@"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + painting
    : PaintingCheck CallOverMethodString=6
");
		var sql = SQLManager.GetInstance();
		// Each board's string holds two item names separated by a comma.
		sql.ChangePutItemState_canGet("nanren", 1, 1, "g1_s4_wuya,g1_s4_maBianCao");
		sql.ChangePutItemState_canGet("nvren", 1, 1, "g1_s4_cross,g1_s4_tooth");
		sql.ChangePutItemState_canGet("mianju", 1, 1, "g1_s4_eye,g1_s4_cat");
		UnityHost.Run(1);
		// With mianju saved as eye then cat the check does not open; once it is saved as cat then
		// eye, index 6 completes within a second.
		Assert.True(sql.GetOverGuiZi(1, 1, 6) < 1);
		sql.ChangePutItemState_canGet("mianju", 1, 1, "g1_s4_cat,g1_s4_eye");
		UnityHost.Run(1);
		Assert.Equal(1, sql.GetOverGuiZi(1, 1, 6));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void AnItemNamedLikePartOfAnAnswerIsNotPlaced()
	{
		Level.Start(1);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(@"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + mu
    : putItem_op_canGet_muzhuzi useItems=s1_fmhei1 defValue=null saveCanGetPutOpIndex=mu showItems=[@s1_guizi1/mu/show]
    + btn
      + 1
        : Image
    + itemRoot
      - 1
        - s1_fmhei1
          : Image
    - show
  + s10
    : putItem_op_canGet_s10OP useItems=s1_fmhei1 defValue=null saveCanGetPutOpIndex=s10 itemRoots=[@s1_guizi1/s10/1] click_btn=[@s1_guizi1/s10/btn]
    + btn
      : Image
    - 1
      - s1_fmhei1
        : Image
");
		// The held s1_fmhei is the start of the s1_fmhei1 that both boards take, yet neither board
		// places it and it stays selected.
		Level.Hold("s1_fmhei");
		UnityHost.Click(closeUp.Find("mu/btn/1").gameObject);
		UnityHost.Run(0.5f);
		UnityHost.Click(closeUp.Find("s10/btn").gameObject);
		Assert.False(closeUp.Find("mu/itemRoot/1").gameObject.activeSelf);
		Assert.False(closeUp.Find("s10/1").gameObject.activeSelf);
		Assert.Equal("s1_fmhei", gameSceneManager.instance.GetSelectOBJ().name);
		Assert.Empty(UnityHost.Errors);
	}
}
