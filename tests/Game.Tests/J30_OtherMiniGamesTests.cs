/*
 * Exercises several unrelated mini-games. Each is built from named objects under a started level
 * scene, wired through Add's field setter, and driven with simulated clicks, presses, drags and
 * trigger messages, with UnityHost.Run advancing time. Many components are reached by Find and
 * GetChild, so child names and order are part of each setup. The asserts check visibility,
 * positions, scales, bag contents, saved progress and recorded Animator calls. The node test
 * supplies small subclasses of the node bases to show how click actions, click checks, completion
 * checks and completion actions combine under NodeController.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiniGameKit;

/// <summary>J30: other mini-games (g7_wawaji, the node mini-game bases with NodeController, MieBaJiGuan with MieBa,
/// ShuPinTu, DianjiHuanTu, bookPT with collider_book, RobotGame, JoystickManager with Joystick, showJoy, PdBookPage).</summary>
public class J30_OtherMiniGamesTests
{
	/// <summary>
	/// Builds a clickable control with a child named 0 under it; the claw machine's left, right and
	/// ok controls are all made this way.
	/// </summary>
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
		// The toys are children of items in this order, so sun is the first one; it is the toy
		// expected to be grabbed.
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
		// The coin is selected before the slot is clicked. After 0.6 s the light is expected on
		// and g7_coin gone from the bag.
		Select("g7_coin");
		UnityHost.Click(coin);
		UnityHost.Run(0.6f);
		Assert.True(light.activeSelf);
		Assert.False(InBag("g7_coin"));

		// Held left, the claw stops past -175 and stays there.
		UnityHost.Press(left); UnityHost.Run(2.5f);
		// The position is sampled after 2.5 s and again 0.5 s later. Equal values show the claw
		// has stopped, not that it is still moving slowly.
		float stop = gan1.transform.localPosition.x;
		UnityHost.Run(0.5f);
		Assert.InRange(stop, -180f, -175f);
		Assert.Equal(stop, gan1.transform.localPosition.x);
		UnityHost.Release(left);

		// Holding right for 1.5 s brings gan1 back into -39..0, the range where the grab is
		// expected to take sun.
		UnityHost.Press(right); UnityHost.Run(1.5f); UnityHost.Release(right);
		Assert.InRange(gan1.transform.localPosition.x, -39f, 0f);
		UnityHost.Click(ok);
		UnityHost.Run(5f);
		Assert.False(items.transform.Find("sun").gameObject.activeSelf);
		Assert.False(light.activeSelf);
		// After one grab GetOtherInfo returns exactly "sun,", with the trailing comma.
		Assert.Equal("sun,", claw.GetOtherInfo("g7_wawaji"));
		// The grab also records progress: the names that can be opened for level 7 scene 1 now
		// include 3.
		Assert.Contains("3", SQLManager.GetInstance().GetAllCanOpenName(7, 1));
		GameHost.NoErrors();
	}

	// A concrete node mini-game, as a level would write one on the bases: a node lights when clicked unless it is
	// locked and its key
	// is not shown; the game is complete when every node is lit, and completion shows "done".
	class LightNode : NodeClickAction
	{
		/// <summary>
		/// Lights a node by showing its first child, and returns an already completed task so the
		/// click finishes synchronously.
		/// </summary>
		public override System.Threading.Tasks.Task NodeClick(GameObject node)
		{ node.transform.GetChild(0).gameObject.SetActive(true); return System.Threading.Tasks.Task.CompletedTask; }
	}
	class SkipLocked : NodeClickCheck
	{
		public GameObject key;
		/// <summary>
		/// key is read only when the node is named locked, so the other nodes pass even if key was
		/// never assigned.
		/// </summary>
		public override bool Check(GameObject node) => node.name != "locked" || key.activeSelf;
	}
	class AllLit : NodeCompletionCheck
	{
		/// <summary>
		/// Treats every child of the controller as a node and needs each one's first child active.
		/// With no children, All returns true and the check passes.
		/// </summary>
		public override bool Check(NodeController c) =>
			Enumerable.Range(0, c.transform.childCount).All(i => c.transform.GetChild(i).GetChild(0).gameObject.activeSelf);
	}
	class ShowDone : NodeCompleteAction
	{
		public GameObject done;
		/// <summary>
		/// Yields once before showing done, so done appears on a later continuation and not inside
		/// the click; the test runs time before asserting it.
		/// </summary>
		public override async System.Threading.Tasks.Task OnComplete() { await System.Threading.Tasks.Task.Yield(); done.SetActive(true); }
	}

	[Fact]
	public void NodeGameRunsClickActionsThroughItsChecksAndCompletesWhenTheChecksPass()
	{
		var root = Start();
		var game = Obj("nodes", root, false);
		// Each node gets a hidden child named lit at index 0, which is the child LightNode shows
		// and AllLit checks.
		foreach (var n in new[] { "a", "locked", "b" }) Obj("lit", Obj(n, game.transform, true, true).transform, false);
		var done = Obj("done", root, false);
		var key = Obj("key", root, false);
		// NodeController goes on the object first, then the action and check components.
		Add<NodeController>(game);
		game.AddComponent<LightNode>(); game.AddComponent<SkipLocked>().key = key; game.AddComponent<AllLit>();
		game.AddComponent<ShowDone>().done = done;
		// One step lets the components start before the first click.
		UnityHost.Step();

		UnityHost.Click(game.transform.Find("a").gameObject);
		UnityHost.Click(game.transform.Find("locked").gameObject);
		UnityHost.Click(game.transform.Find("b").gameObject);
		UnityHost.Run(0.2f);
		Assert.True(game.transform.Find("a/lit").gameObject.activeSelf);
		Assert.False(game.transform.Find("locked/lit").gameObject.activeSelf);
		Assert.False(done.activeSelf);   // the locked node keeps the completion check failing

		key.SetActive(true);
		// With key shown, the locked node passes SkipLocked. All three nodes are then lit, AllLit
		// passes and ShowDone runs.
		UnityHost.Click(game.transform.Find("locked").gameObject);
		UnityHost.Run(0.2f);
		Assert.True(done.activeSelf);

		// A check component on an object without the controller refuses to load.
		var stray = Obj("stray", root, false);
		stray.AddComponent<SkipLocked>();
		stray.SetActive(true);
		// This test does not call GameHost.NoErrors, because this case logs an error on purpose.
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
			// Each runner is built inactive and gets its Rigidbody2D and MieBa before it is
			// activated, so both components are present when it wakes.
			var m = Obj(n, men.transform, false);
			m.AddComponent<Rigidbody2D>();
			m.AddComponent<MieBa>();
			m.SetActive(true);
			return m;
		}).ToArray();
		var tiles = Obj("tiles", box.transform);
		// Each tile has a hidden child named on and a BoxCollider2D; that collider is what gets
		// passed to the runners through SendMessage.
		Collider2D Tile(string name, Vector3 at)
		{
			var t = Obj(name, tiles.transform);
			t.transform.position = at;
			Obj("on", t.transform, false);
			return t.AddComponent<BoxCollider2D>();
		}
		// Goals 11, 22 and 33 all sit at the origin. The d1..d3 fields point at their on children,
		// which light when the matching runner arrives.
		var goals = new[] { "11", "22", "33" }.Select(n => Tile(n, Vector3.zero)).ToArray();
		// Tile 3 at x 1 is the turning tile used below.
		var turn = Tile("3", new Vector3(1, 0, 0));
		var trail = Obj("trail", box.transform, false);
		trail.AddComponent<TrailRenderer>();
		var door = Obj("door", root, false);
		// box is deactivated before MieBaJiGuan is added, so its fields are filled before the
		// object runs.
		box.SetActive(false);
		var game = Add<MieBaJiGuan>(box, c =>
		{
			c.btns = groups; c.Startindexs = new[] { 1, 2, 3 }; c.showItem = Obj("sele", box.transform, false).transform;
			// All three trail fields share one TrailRenderer object.
			c.man1 = runners[0]; c.man2 = runners[1]; c.man3 = runners[2]; c.tr1 = c.tr2 = c.tr3 = trail;
			c.d1 = goals[0].transform.GetChild(0).gameObject; c.d2 = goals[1].transform.GetChild(0).gameObject; c.d3 = goals[2].transform.GetChild(0).gameObject;
			c.完成后要打开的物体列表 = new[] { door };
		});
		UnityHost.Run(0.6f);
		Assert.True(groups[1].GetChild(1).gameObject.activeSelf);
		Assert.True(runners[0].transform.localPosition.x > 0.3f);           // runners start moving right

		// SendMessage calls the runner's trigger handler directly, as if its body had entered the
		// turn tile.
		runners[0].SendMessage("OnTriggerEnter2D", turn);
		Assert.Equal(new Vector3(1, 0, 0), runners[0].transform.position);  // snapped onto the tile
		UnityHost.Run(0.3f);
		Assert.True(runners[0].transform.position.y < -0.2f);               // and heading down
		runners[1].SendMessage("OnTriggerEnter2D", goals[0]);               // another runner's goal only stops it
		Assert.False(goals[0].transform.GetChild(0).gameObject.activeSelf);
		// Runner i is sent goal i, so every runner reaches its own goal.
		for (int i = 0; i < 3; i++) runners[i].SendMessage("OnTriggerEnter2D", goals[i]);
		Assert.False(door.activeSelf);
		UnityHost.Run(0.7f);                                                  // the trails blink, then it opens
		Assert.True(door.activeSelf);

		// Swapping two groups restarts the runners from their places with the goals cleared.
		game.BntClick(0); game.BntClick(2);
		// After the swap, group 0 shows c2 and group 2 shows c0. The cleared goal light and runner
		// 1 back at its local origin show the restart.
		Assert.True(groups[0].GetChild(2).gameObject.activeSelf && groups[2].GetChild(0).gameObject.activeSelf);
		Assert.False(goals[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(Vector3.zero, runners[0].transform.localPosition);
		GameHost.NoErrors();
	}

	[Fact]
	public void BookPiecesDroppedOnTheirSlotStayAndAMissGoesBack()
	{
		var root = Start(level: 11, scene: 1);
		GameHost.Find("Canvas_ui").AddComponent<Canvas>();
		var box = Obj("book", root, false);
		var pieces = new[] { "p1", "p2" }.Select(n => Obj(n, box.transform, true, true).transform).ToArray();
		// Piece 2 starts at (5, 5, 0), so a miss can be checked by its return to exactly that
		// spot.
		pieces[1].localPosition = new Vector3(5, 5, 0);
		var slotRoot = Obj("colider", box.transform, false);
		var slots = new[] { "1", "2" }.Select(n => { var c = Obj(n, slotRoot.transform, true, true); c.AddComponent<collider_book>(); return c.transform; }).ToArray();
		var placed = new[] { "a1", "a2" }.Select(n => Obj(n, box.transform, false, true).transform).ToArray();
		var door = Obj("door", root, false);
		Add<bookPT>(box, c => { c.items = pieces; c.colliders = slots; c.ans = placed; c.完成后要打开的物体列表 = new[] { door }; });
		UnityHost.Run(1.1f);
		Assert.True(slotRoot.activeSelf);                       // the slots take drops after a second

		// No slot has been entered yet, so this drag counts as a miss.
		UnityHost.Drag(pieces[1].gameObject, new Vector2(40, 0));
		Assert.Equal(new Vector3(5, 5, 0), pieces[1].localPosition);   // dropped away from its slot: back home
		// With slot 2 entered, the drop lands on it: the piece and the slot hide, and the placed
		// a2 appears.
		UnityHost.Enter(slots[1].gameObject);
		UnityHost.Drag(pieces[1].gameObject, new Vector2(40, 0));
		Assert.False(pieces[1].gameObject.activeSelf || slots[1].gameObject.activeSelf);
		Assert.True(placed[1].gameObject.activeSelf);
		// Slot 2 is exited before slot 1 is entered, so only slot 1 is under the pointer for the
		// last piece.
		UnityHost.Exit(slots[1].gameObject);
		UnityHost.Enter(slots[0].gameObject);
		UnityHost.Drag(pieces[0].gameObject, new Vector2(-40, 0));
		Assert.True(door.activeSelf);
		GameHost.NoErrors();
	}

	[Fact]
	public void TheStickWalksThePlayerWhileHeldTurnsHimAndRestsWhileHisSceneIsClosed()
	{
		var root = Start(level: 15, scene: 1);
		var joy = Obj("joy", GameHost.Find("Canvas_ui/Root").transform, true, true);
		joy.transform.position = new Vector3(1440, 270, 0);            // a quarter up, three quarters across the screen
		var knob = Obj("knob", joy.transform, false, true);
		Obj("jump", joy.transform, true, true);
		joy.AddComponent<Joystick>(); joy.AddComponent<showJoy>();
		var player = Obj("player", root, false);
		var anim = player.AddComponent<Animator>();
		Add<JoystickManager>(player);

		UnityHost.Press(joy);
		UnityHost.Step();
		// The pointer is held 300 px to the right of the stick's centre while the press continues.
		Input.mousePosition = joy.transform.position + new Vector3(300, 0, 0);
		UnityHost.Run(1f);                                             // held still, far right: full tilt every frame
		Assert.True(knob.activeSelf);
		Assert.Equal(new Vector3(284, -160, 0), knob.transform.localPosition);   // the knob goes under the finger
		Assert.InRange(player.transform.localPosition.x, 8.9f, 9.1f);            // 30 frames of 0.3
		UnityHost.Release(joy);
		// The Animator calls are recorded in order: type set to 1, then idle, run and idle again
		// after the release.
		Assert.Equal(new[] { "int:type=1", "trigger:idle", "trigger:run", "trigger:idle" }, anim.calls);
		// A short drag to the left turns the player to face left and moves him back by 0.3 x 1.5 =
		// 0.45, from about 9 to about 8.55.
		UnityHost.Drag(joy, new Vector2(-50, 0));
		Assert.Equal(-1f, player.transform.localScale.x);
		Assert.InRange(player.transform.localPosition.x, 8.5f, 8.6f);            // 0.3 x (0.1 + ... + 0.5) back
		UnityHost.Click(joy.transform.Find("jump").gameObject);
		// The jump button raises the player to y 1.
		Assert.Equal(1f, player.transform.localPosition.y);

		player.SetActive(false);                                       // the scene closes: the stick rests
		Assert.False(knob.activeSelf);
		// While the player is inactive, a drag neither shows the knob nor moves him.
		UnityHost.Drag(joy, new Vector2(50, 0));
		Assert.False(knob.activeSelf);
		Assert.InRange(player.transform.localPosition.x, 8.5f, 8.6f);
		player.SetActive(true);                                        // back: one move a frame, not two
		PanelManager.isUiShow = true;                                  // under an open panel the knob stays put
		var knobAt = knob.transform.localPosition;
		// The stick is moved to the screen centre. The same 50 px drag then adds 0.45 once, taking
		// the player from 8.55 to about 9.0, which shows the move is counted once per frame.
		joy.transform.position = new Vector3(960, 540, 0);
		UnityHost.Drag(joy, new Vector2(50, 0));
		Assert.InRange(player.transform.localPosition.x, 8.9f, 9.1f);
		Assert.Equal(knobAt, knob.transform.localPosition);
		GameHost.NoErrors();
	}

	[Fact]
	public void EachTurnedPieceIsTakenOnlyWhenUprightAndTheLastOneOpens()
	{
		var root = Start(level: 16, scene: 2);
		var box = Obj("shupintu", root, false);
		// Each piece carries a Shadow. At the end it is expected enabled on the last piece taken
		// and disabled on the one before.
		var pieces = Enumerable.Range(0, 3).Select(i => { var p = Obj("p" + i, box.transform, true, true); p.AddComponent<Shadow>(); return p; }).ToArray();
		var answers = Enumerable.Range(0, 3).Select(i => Obj("a" + i, box.transform, false, true)).ToArray();
		var door = Obj("door", root, false);
		var game = Add<ShuPinTu>(box, c => { c.btns = pieces.Select(p => p.transform).ToArray(); c.anss = answers.Select(a => a.transform).ToArray(); c.完成后要打开的物体列表 = new[] { door }; });
		// k copies the loop index, so each listener calls BtnClick for its own piece.
		for (int i = 0; i < 3; i++) { int k = i; pieces[i].AddComponent<Button>().onClick.AddListener(() => game.BtnClick(k)); }
		var ok = Button("ok", box.transform, game.AnsClick);

		for (int i = 0; i < 3; i++)
		{
			// The quarter turns needed come from the starting angle divided by 90, mod 4. For
			// example, z 180 gives 2, and the loop then expects exactly two click-and-check
			// rounds.
			int turnsNeeded = Mathf.RoundToInt(pieces[i].transform.eulerAngles.z / 90f) % 4;
			Assert.InRange(turnsNeeded, 1, 3);                         // no piece starts upright
			int turns = 0;
			// Each round turns the piece with a click, then checks it with ok. The cap of 4 ends
			// the loop if the answer never appears.
			while (!answers[i].activeSelf && turns < 4) { UnityHost.Click(pieces[i]); UnityHost.Click(ok); turns++; }
			Assert.Equal(turnsNeeded, turns);
			Assert.False(pieces[i].activeSelf);
			// The door opens only once the third piece is taken.
			Assert.Equal(i == 2, door.activeSelf);
		}
		Assert.True(pieces[2].GetComponent<Shadow>().enabled && !pieces[1].GetComponent<Shadow>().enabled);
		GameHost.NoErrors();
	}

	[Fact]
	public void TheScreenCyclesItsPicturesAndShowsTheHiddenOneOnlyAtTheHundredthTap()
	{
		var root = Start(level: 16, scene: 3);
		var box = Obj("tv", root, false);
		// Five pictures with only pic0 shown at first; pic4 is the hidden picture.
		var pics = Enumerable.Range(0, 5).Select(i => Obj("pic" + i, box.transform, i == 0, true)).ToArray();
		var door = Obj("door", root, false);
		var tv = Add<DianjiHuanTu>(box, c => { c.gos = pics; c.完成后要打开的物体列表 = new[] { door }; });
		var screen = Button("screen", box.transform, tv.Click);
		// Shown asserts that exactly one picture is active and returns its index.
		int Shown() => Assert.Single(Enumerable.Range(0, 5), i => pics[i].activeSelf);

		// Over 98 taps, tap k shows picture k mod 4, cycling 1, 2, 3, 0 through pic0..pic3 and
		// never reaching pic4.
		var seen = Enumerable.Range(0, 98).Select(_ => { UnityHost.Click(screen); return Shown(); }).ToArray();
		Assert.Equal(new[] { 1, 2, 3, 0, 1 }, seen.Take(5));
		Assert.DoesNotContain(4, seen);
		Assert.True(door.activeSelf);
		// Taps 99 through 101 all show pic4.
		for (int n = 99; n <= 101; n++) { UnityHost.Click(screen); Assert.Equal(4, Shown()); }
		UnityHost.Click(screen);
		// Tap 98 showed 98 mod 4 = 2, so tap 102 goes on to picture 3.
		Assert.Equal(3, Shown());                                      // the cycle goes on from tap 98
		GameHost.NoErrors();
	}

	[Fact]
	public void TheBookTurnsItsBlankFirstPapersAtOnceAndTheRestSlowly()
	{
		var root = Start(level: 16, scene: 4);
		var book = Obj("book", root, false);
		var paper = book.AddComponent<BookPro>();
		var flip = book.AddComponent<AutoFlip>();
		var pages = Add<PdBookPage>(book);
		GameObject right = Button("right", book.transform, pages.BookClickR), left = Button("left", book.transform, pages.BookClickL);
		// Turn sets the current paper, taps an arrow and returns the flip time that AutoFlip was
		// given.
		float Turn(GameObject arrow, int at) { paper.currentPaper = at; UnityHost.Click(arrow); return flip.PageFlipTime; }

		// Going right, paper 0 flips instantly while papers 1 and 3 take 0.5 s. Going left, papers
		// 1 and 2 flip instantly while 3 takes 0.5 s.
		Assert.Equal(new[] { 0f, 0.5f, 0.5f }, new[] { 0, 1, 3 }.Select(p => Turn(right, p)));
		Assert.Equal(new[] { 0f, 0f, 0.5f }, new[] { 1, 2, 3 }.Select(p => Turn(left, p)));
		GameHost.NoErrors();
	}

	[Fact]
	public void TheRobotTurnsToEachDroppedCanWalksThereAndPicksItUp()
	{
		var root = Start(level: 16, scene: 5);
		// A Camera tagged MainCamera is created first, so Camera.main resolves to it.
		var cam = Obj("Main Camera", root); cam.tag = "MainCamera"; cam.AddComponent<Camera>();
		var room = Obj("room", root, false);
		GameObject Robot(string name)
		{
			var r = Obj(name, room.transform);
			// The pose children are in a fixed order read by index through Pose: 0 rest (the only
			// one shown), 1 pick, 2 back, 3 sparkle.
			foreach (var part in new[] { "rest", "pick", "back", "sparkle" }) Obj(part, r.transform, part == "rest", true);
			return r;
		}
		GameObject robot = Robot("robot"), shadow = Robot("shadow");
		var can = Obj("can", room.transform, false, true);
		// speed 1 makes the walk times easy to predict.
		var game = Add<RobotGame>(room, c => { c.robot1 = robot; c.robot2 = shadow; c.laji = can; c.speed = 1; });
		var floor = Button("floor", room.transform, game.LajiCreatClick);
		bool Pose(GameObject r, int child) => r.transform.GetChild(child).gameObject.activeSelf;
		// TapAt moves the floor button to the tap point before clicking it, so the can appears at
		// that point.
		void TapAt(float x, float y) { floor.transform.position = new Vector3(x, y, 0); UnityHost.Click(floor); }

		TapAt(3, 4);                                                   // up and to the right: faces right, shows its back
		// From the origin to (3, 4) is sqrt(9 + 16) = 5 units.
		Assert.Equal(new Vector3(3, 4, 0), can.transform.position);
		UnityHost.Run(0.25f);
		Assert.True(Pose(robot, 2) && Pose(shadow, 2) && !Pose(robot, 0));
		TapAt(-3, -3);                                                 // one can at a time
		Assert.Equal(new Vector3(3, 4, 0), can.transform.position);
		UnityHost.Run(5.2f);                                           // 5 units at 1 a second
		Assert.Equal(new Vector3(3, 4, 0), robot.transform.position);
		Assert.False(can.activeSelf);
		Assert.True(Pose(robot, 1) && Pose(robot, 3));
		TapAt(-3, -3);                                                 // not while it still sparkles
		Assert.False(can.activeSelf);
		UnityHost.Run(1.1f);
		Assert.True(Pose(robot, 0) && !Pose(robot, 1) && !Pose(robot, 3));
		TapAt(-3, -3);                                                 // down and to the left: faces left, keeps its pose
		Assert.Equal(-1f, shadow.transform.localScale.x);
		// From (3, 4) to (-3, -3) is sqrt(36 + 49), about 9.22 units, so 9.6 s at speed 1 is
		// enough to arrive.
		UnityHost.Run(9.6f);
		Assert.Equal(new Vector3(-3, -3, 0), robot.transform.position);
		Assert.True(Pose(robot, 3) && !Pose(robot, 2));

		// Tapping the robot pops its bubble, which shrinks away by itself and pops again on the next tap.
		var bot = Obj("bot", room.transform, true, true);
		var bubble = Obj("bubble", bot.transform, false, true);
		bubble.AddComponent<RobotBubble>();
		// RotbotClick sits on bot, and RobotBubble on its hidden child bubble.
		Add<RotbotClick>(bot);
		UnityHost.Click(bot);
		UnityHost.Run(1.1f);
		Assert.False(bubble.activeSelf);
		UnityHost.Click(bot);
		UnityHost.Run(0.35f);
		Assert.True(bubble.activeSelf);
		Assert.Equal(Vector3.one, bubble.transform.localScale);
		var lid = Obj("lid", room.transform, false).AddComponent<Animator>();
		var lidControl = Add<BotAnimationControl>(lid.gameObject);
		UnityHost.Click(Button("open", room.transform, lidControl.Open));
		// The lid's Animator records calls in order: Open clears both the Close and Open triggers,
		// then fires Open.
		Assert.Equal(new[] { "reset:Close", "reset:Open", "trigger:Open" }, lid.calls);
		GameHost.NoErrors();
	}
}
