/*
 * Tests two board puzzles. ChessGameController has private fields set by reflection and clicks a
 * reward hook once the pieces stand right. XiangQi opens its door for one move only. Taps go
 * through UnityHost, while NewEventInterface or the Button helper route each square and piece to
 * the controller's own handler.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiniGameKit;

/// <summary>J27: chess (ChessGameController, XiangQi).</summary>
public class J27_ChessTests
{
	[Fact]
	public void PlacingEveryPieceOnItsSquareClicksTheRewardHook()
	{
		var root = Start(level: 12, scene: 1);
		var box = Obj("chess", root, false);
		var grids = Obj("grids", box.transform);
		// Nine squares, g0 to g8, make a 3x3 board.
		for (int i = 0; i < 9; i++) Obj("g" + i, grids.transform, true, true);
		var pieces = Obj("pieces", box.transform);
		for (int i = 0; i < 5; i++)
			Obj("sel", Obj("p" + i, pieces.transform, true, true).transform, false, true).GetComponent<Image>().sprite = new Sprite { name = "piece" + i };
		var hook = Obj("click", box.transform, false);
		bool rewarded = false;
		// rewarded records that the hook was clicked.
		NewEventInterface.AddOnEvent(hook.transform, t => rewarded = true);
		var chess = Add<ChessGameController>(box, c =>
		{
			// The fields are private, so reflection sets them; a wrong name would make GetField
			// return null and the SetValue call throw. piecesOnBoardAnswer puts pieces 0 to 4 on
			// squares 0, 1, 2, 5 and 6.
			foreach (var (f, v) in new (string, object)[] { ("grids", grids.transform), ("pieces", pieces.transform), ("click", hook),
				("piecesOnBoardAnswer", new[] { 0, 1, 2, 5, 6 }), ("piecesOnBoardAnswer1", new[] { 8, 7, 6, 3, 2 }) })
				typeof(ChessGameController).GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(c, v);
		});
		// The squares and pieces call the controller as their inspector buttons do.
		foreach (Transform p in pieces.transform) NewEventInterface.AddOnEvent(p, chess.PieceClick);
		foreach (Transform g in grids.transform) NewEventInterface.AddOnEvent(g, chess.BoardClick);
		void Place(int piece, int square) { UnityHost.Click(pieces.transform.GetChild(piece).gameObject); UnityHost.Click(grids.transform.GetChild(square).gameObject); }

		Place(0, 4);
		Assert.False(pieces.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("piece0", grids.transform.GetChild(4).GetComponent<Image>().sprite.name);
		UnityHost.Click(grids.transform.GetChild(4).gameObject);     // nothing chosen: the piece goes back to the tray
		Assert.True(pieces.transform.GetChild(0).gameObject.activeSelf);
		UnityHost.Click(pieces.transform.GetChild(1).gameObject);
		UnityHost.Click(pieces.transform.GetChild(1).gameObject);    // a second tap puts the piece down again
		Assert.False(pieces.transform.GetChild(1).GetChild(0).gameObject.activeSelf);

		Place(0, 0); Place(1, 1); Place(2, 2); Place(3, 6);
		UnityHost.Click(pieces.transform.GetChild(4).gameObject);
		UnityHost.Click(grids.transform.GetChild(6).gameObject);     // an occupied square takes no second piece
		// The refused piece stays chosen, so the next square tap places it.
		Assert.True(pieces.transform.GetChild(4).gameObject.activeSelf);
		Assert.False(rewarded);
		UnityHost.Click(grids.transform.GetChild(5).gameObject);     // pieces 3 and 4 may stand either way round
		Assert.True(hook.activeSelf);
		Assert.True(rewarded);
		GameHost.NoErrors();
	}

	[Fact]
	public void XiangQiOpensOnlyForTheMoveFromSquare60To4()
	{
		var root = Start(level: 12, scene: 2);
		var box = Obj("xq", root, false);
		// Sixty-one squares, s0 to s60, make btns, and kk shows while a square is chosen.
		var squares = Enumerable.Range(0, 61).Select(i => Obj("s" + i, box.transform).transform).ToArray();
		var kk = Obj("kk", box.transform);
		var door = Obj("door", root, false);
		var xq = Add<XiangQi>(box, c => { c.btns = squares; c.kk = kk; c.完成后要打开的物体列表 = new[] { door }; });
		// Each loop iteration captures its own i, so b3, b4 and b60 call BtnClick with 3, 4 and
		// 60.
		foreach (var i in new[] { 3, 4, 60 }) Button("b" + i, box.transform, () => xq.BtnClick(i));
		Assert.False(kk.activeSelf);
		UnityHost.Click(box.transform.Find("b3").gameObject);
		Assert.True(kk.activeSelf);
		UnityHost.Click(box.transform.Find("b4").gameObject);
		// Moving from 3 to 4 is not the answer: kk hides and the door stays shut.
		Assert.False(kk.activeSelf || door.activeSelf);
		UnityHost.Click(box.transform.Find("b60").gameObject);
		UnityHost.Click(box.transform.Find("b4").gameObject);
		Assert.True(door.activeSelf);
		GameHost.NoErrors();
	}
}
