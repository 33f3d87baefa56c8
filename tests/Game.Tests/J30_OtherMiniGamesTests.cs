using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiniGameKit;

/// <summary>J30: other mini-games (g7_wawaji, the node mini-game bases with NodeController, MieBaJiGuan with MieBa,
/// ShuPinTu, DianjiHuanTu, bookPT with collider_book, RobotGame, JoystickManager with Joystick, showJoy, PdBookPage).</summary>
public class J30_OtherMiniGamesTests
{
	static GameObject Btn(string name, Transform parent)
	{
		var go = Obj(name, parent, true, true);
		Obj("0", go.transform, true, true);
		return go;
	}

	[Fact]
	public void ClawMachineTakesACoinHoldsAtTheLeftStopAndGrabsTheToyUnderIt()
	{
		var root = StartInGameScene(level: 7, scene: 1);
		var box = Obj("wawaji", root, false);
		GameObject left = Btn("left", box.transform), right = Btn("right", box.transform), ok = Btn("ok", box.transform);
		var items = Obj("items", box.transform);
		foreach (var toy in new[] { "sun", "car", "monster", "rainbow" }) Obj(toy, items.transform, true, true);
		var gan1 = Obj("gan1", box.transform); var gan2 = Obj("gan2", box.transform);
		var light = Obj("light", box.transform, false);
		var coin = Obj("putCoin", box.transform, true, true);
		var claw = Add<g7_wawaji>(box, c =>
		{
			c.left = left.transform; c.right = right.transform; c.ok = ok.transform; c.items = items.transform;
			c.gan1 = gan1.transform; c.gan2 = gan2.transform; c.light = light.transform; c.putCoin = coin.transform;
		});

		// Without a coin the stick does nothing.
		UnityHost.Press(left); UnityHost.Run(0.5f); UnityHost.Release(left);
		Assert.Equal(0f, gan1.transform.localPosition.x);
		Select("g7_coin");
		UnityHost.Click(coin);
		UnityHost.Run(0.6f);
		Assert.True(light.activeSelf);
		Assert.False(InBag("g7_coin"));

		// Held left, the claw stops past -175 and stays there.
		UnityHost.Press(left); UnityHost.Run(2.5f);
		float stop = gan1.transform.localPosition.x;
		UnityHost.Run(0.5f);
		Assert.InRange(stop, -180f, -175f);
		Assert.Equal(stop, gan1.transform.localPosition.x);
		UnityHost.Release(left);

		UnityHost.Press(right); UnityHost.Run(1.5f); UnityHost.Release(right);
		Assert.InRange(gan1.transform.localPosition.x, -39f, 0f);
		UnityHost.Click(ok);
		UnityHost.Run(5f);
		Assert.False(items.transform.Find("sun").gameObject.activeSelf);
		Assert.False(light.activeSelf);
		Assert.Equal("sun,", claw.GetOtherInfo("g7_wawaji"));
		Assert.Contains("3", SQLManager.GetInstance().GetAllCanOpenName(7, 1));
		NoErrors();
	}

	// A concrete node mini-game, as a level would write one on the bases: a node lights when clicked unless it is
	// locked and its key
	// is not shown; the game is complete when every node is lit, and completion shows "done".
	class LightNode : NodeClickAction
	{
		public override System.Threading.Tasks.Task NodeClick(GameObject node)
		{ node.transform.GetChild(0).gameObject.SetActive(true); return System.Threading.Tasks.Task.CompletedTask; }
	}
	class SkipLocked : NodeClickCheck
	{
		public GameObject key;
		public override bool Check(GameObject node) => node.name != "locked" || key.activeSelf;
	}
	class AllLit : NodeCompletionCheck
	{
		public override bool Check(NodeController c) =>
			Enumerable.Range(0, c.transform.childCount).All(i => c.transform.GetChild(i).GetChild(0).gameObject.activeSelf);
	}
	class ShowDone : NodeCompleteAction
	{
		public GameObject done;
		public override async System.Threading.Tasks.Task OnComplete() { await System.Threading.Tasks.Task.Yield(); done.SetActive(true); }
	}

	[Fact]
	public void NodeGameRunsClickActionsThroughItsChecksAndCompletesWhenTheChecksPass()
	{
		var root = Start();
		var game = Obj("nodes", root, false);
		foreach (var n in new[] { "a", "locked", "b" }) Obj("lit", Obj(n, game.transform, true, true).transform, false);
		var done = Obj("done", root, false);
		var key = Obj("key", root, false);
		Add<NodeController>(game);
		game.AddComponent<LightNode>(); game.AddComponent<SkipLocked>().key = key; game.AddComponent<AllLit>();
		game.AddComponent<ShowDone>().done = done;
		UnityHost.Step();

		UnityHost.Click(game.transform.Find("a").gameObject);
		UnityHost.Click(game.transform.Find("locked").gameObject);
		UnityHost.Click(game.transform.Find("b").gameObject);
		UnityHost.Run(0.2f);
		Assert.True(game.transform.Find("a/lit").gameObject.activeSelf);
		Assert.False(game.transform.Find("locked/lit").gameObject.activeSelf);
		Assert.False(done.activeSelf);   // the locked node keeps the completion check failing

		key.SetActive(true);
		UnityHost.Click(game.transform.Find("locked").gameObject);
		UnityHost.Run(0.2f);
		Assert.True(done.activeSelf);

		// A check component on an object without the controller refuses to load.
		var stray = Obj("stray", root, false);
		stray.AddComponent<SkipLocked>();
		stray.SetActive(true);
		Assert.Contains(UnityHost.Errors, e => e.Message.Contains("MiniGameController"));
	}

	[Fact]
	public void RunnersTurnOnTilesAndTheGameOpensWhenEachReachesItsOwnGoal()
	{
		var root = Start(level: 9, scene: 1);
		var box = Obj("mieba", root);
		var groups = Enumerable.Range(0, 3).Select(g =>
		{
			var grp = Obj("g" + g, box.transform);
			for (int i = 0; i < 3; i++) Obj("c" + i, grp.transform, false);
			return grp.transform;
		}).ToArray();
		var men = Obj("men", box.transform);
		var runners = new[] { "man1", "man2", "man3" }.Select(n =>
		{
			var m = Obj(n, men.transform, false);
			m.AddComponent<Rigidbody2D>();
			m.AddComponent<MieBa>();
			m.SetActive(true);
			return m;
		}).ToArray();
		var tiles = Obj("tiles", box.transform);
		Collider2D Tile(string name, Vector3 at)
		{
			var t = Obj(name, tiles.transform);
			t.transform.position = at;
			Obj("on", t.transform, false);
			return t.AddComponent<BoxCollider2D>();
		}
		var goals = new[] { "11", "22", "33" }.Select(n => Tile(n, Vector3.zero)).ToArray();
		var turn = Tile("3", new Vector3(1, 0, 0));
		var trail = Obj("trail", box.transform, false);
		trail.AddComponent<TrailRenderer>();
		var door = Obj("door", root, false);
		box.SetActive(false);
		var game = Add<MieBaJiGuan>(box, c =>
		{
			c.btns = groups; c.Startindexs = new[] { 1, 2, 3 }; c.showItem = Obj("sele", box.transform, false).transform;
			c.man1 = runners[0]; c.man2 = runners[1]; c.man3 = runners[2]; c.tr1 = c.tr2 = c.tr3 = trail;
			c.d1 = goals[0].transform.GetChild(0).gameObject; c.d2 = goals[1].transform.GetChild(0).gameObject; c.d3 = goals[2].transform.GetChild(0).gameObject;
			c.完成后要打开的物体列表 = new[] { door };
		});
		UnityHost.Run(0.6f);
		Assert.True(groups[1].GetChild(1).gameObject.activeSelf);
		Assert.True(runners[0].transform.localPosition.x > 0.3f);           // runners start moving right

		runners[0].SendMessage("OnTriggerEnter2D", turn);
		Assert.Equal(new Vector3(1, 0, 0), runners[0].transform.position);  // snapped onto the tile
		UnityHost.Run(0.3f);
		Assert.True(runners[0].transform.position.y < -0.2f);               // and heading down
		runners[1].SendMessage("OnTriggerEnter2D", goals[0]);               // another runner's goal only stops it
		Assert.False(goals[0].transform.GetChild(0).gameObject.activeSelf);
		for (int i = 0; i < 3; i++) runners[i].SendMessage("OnTriggerEnter2D", goals[i]);
		Assert.False(door.activeSelf);
		UnityHost.Run(0.7f);                                                  // the trails blink, then it opens
		Assert.True(door.activeSelf);

		// Swapping two groups restarts the runners from their places with the goals cleared.
		game.BntClick(0); game.BntClick(2);
		Assert.True(groups[0].GetChild(2).gameObject.activeSelf && groups[2].GetChild(0).gameObject.activeSelf);
		Assert.False(goals[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(Vector3.zero, runners[0].transform.localPosition);
		NoErrors();
	}

	[Fact]
	public void BookPiecesDroppedOnTheirSlotStayAndAMissGoesBack()
	{
		var root = Start(level: 11, scene: 1);
		GameHost.Find("Canvas_ui").AddComponent<Canvas>();
		var box = Obj("book", root, false);
		var pieces = new[] { "p1", "p2" }.Select(n => Obj(n, box.transform, true, true).transform).ToArray();
		pieces[1].localPosition = new Vector3(5, 5, 0);
		var slotRoot = Obj("colider", box.transform, false);
		var slots = new[] { "1", "2" }.Select(n => { var c = Obj(n, slotRoot.transform, true, true); c.AddComponent<collider_book>(); return c.transform; }).ToArray();
		var placed = new[] { "a1", "a2" }.Select(n => Obj(n, box.transform, false, true).transform).ToArray();
		var door = Obj("door", root, false);
		Add<bookPT>(box, c => { c.items = pieces; c.colliders = slots; c.ans = placed; c.完成后要打开的物体列表 = new[] { door }; });
		UnityHost.Run(1.1f);
		Assert.True(slotRoot.activeSelf);                       // the slots take drops after a second

		UnityHost.Drag(pieces[1].gameObject, new Vector2(40, 0));
		Assert.Equal(new Vector3(5, 5, 0), pieces[1].localPosition);   // dropped away from its slot: back home
		UnityHost.Enter(slots[1].gameObject);
		UnityHost.Drag(pieces[1].gameObject, new Vector2(40, 0));
		Assert.False(pieces[1].gameObject.activeSelf || slots[1].gameObject.activeSelf);
		Assert.True(placed[1].gameObject.activeSelf);
		UnityHost.Exit(slots[1].gameObject);
		UnityHost.Enter(slots[0].gameObject);
		UnityHost.Drag(pieces[0].gameObject, new Vector2(-40, 0));
		Assert.True(door.activeSelf);
		NoErrors();
	}
}
