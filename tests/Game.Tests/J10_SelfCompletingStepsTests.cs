/*
 * Checks step components that complete by themselves once shown or once their timer ends, without
 * a player click. Completion is read through GetOverGuiZi(level, scene, index), where index is the
 * step's CallOverMethodString, and a value of 1 means done. Each plan string builds a small object
 * tree, and children written with "-" start off until the test or a step turns them on. Several
 * tests restart with the data string that Level.Start returned, to show that what a step saved
 * decides what it does on the next visit.
 */
using UnityEngine;
using Xunit;

/// <summary>J10: steps that complete by themselves when shown (updataSJ, checkBoolsOpen, playani, showAnimOverText,
/// s12_7_chudian, enterTX, callCliclOp …).</summary>
public class J10_SelfCompletingStepsTests
{
	/// <summary>
	/// A close-up whose task child holds an updataSJ step that records g2_task1 and completes index
	/// 8.
	/// </summary>
	const string CloseUp = @"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + task
    : updataSJ taskName=g2_task1 taskState=1 CallOverMethodString=8
";

	[Fact]
	public void ATaskStepShowsTheNoticeOnceAndCompletes()
	{
		// The returned save data is passed back to Level.Start later, to restart the level with
		// the progress made here.
		string data = Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		// The task button as the player left it after reading the tasks (uiManager.Click).
		var task = GameObject.Find("Canvas_ui/Root/uiPanel/Button_task").transform;
		// Sets the task button to show child 1 and hide child 2, so the swap the step makes can be
		// seen.
		task.Find("1").gameObject.SetActive(true);
		task.Find("2").gameObject.SetActive(false);
		Level.Open(CloseUp);
		// Opening the close-up shows the UpdataSJ notice, swaps the task button's children, saves
		// the task name and completes index 8 in one go.
		Assert.True(GameObject.Find("Canvas_ui/Root/UpdataSJ") != null);
		Assert.False(task.Find("1").gameObject.activeSelf);
		Assert.True(task.Find("2").gameObject.activeSelf);
		Assert.Equal("g2_task1", PlayerPrefs.GetString("taskManagerText"));
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 8));
		// The notice has closed itself once 3.5 seconds have passed.
		UnityHost.Run(3.5f);
		Assert.True(GameObject.Find("Canvas_ui/Root/UpdataSJ") == null);
		Assert.Empty(UnityHost.Errors);

		// After a restart index 8 is already done, so opening the close-up again shows no notice.
		Level.Start(2, 1, data);
		Level.Scene1(Level.ScenePlan);
		Level.Open(CloseUp);
		Assert.True(GameObject.Find("Canvas_ui/Root/UpdataSJ") == null);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void CheckBoolsOpenCompletesWhenItsChecksHoldAndOtherwiseHidesItself()
	{
		Level.Start(2);
		const string plan = @"
- gate
  : checkBoolsOpen isCheck=true checkStringList=[1] CallOverMethodString=9
";
		// Index 1 is not yet done, so the gate hides itself and leaves index 9 open; once index 1
		// is saved as done, enabling the gate again keeps it on and completes index 9.
		var gate = Level.Build(plan);
		Assert.False(gate.activeSelf);
		Assert.True(SQLManager.GetInstance().GetOverGuiZi(2, 1, 9) < 1);
		SQLManager.GetInstance().SaveOverGuiZi(2, 1, 1, 1);
		gate.SetActive(true);
		Assert.True(gate.activeSelf);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 9));
		Assert.Empty(UnityHost.Errors);
	}

	/// <summary>
	/// Reads the completion value of a step in level 2, scene 1.
	/// </summary>
	static int Over(int index) => SQLManager.GetInstance().GetOverGuiZi(2, 1, index);
	/// <summary>
	/// Reports whether the child at the given path is switched on.
	/// </summary>
	static bool On(GameObject go, string path) => go.transform.Find(path).gameObject.activeSelf;

	[Fact]
	public void TimedStepsCompleteOnlyWhenTheirTimerOrMoveEnds()
	{
		Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		var closeUp = Level.Open(@"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  - ani
    : playani time=1 playingHeidReturnBtn=true CallOverMethodString=3
").gameObject;
		// playani hides the close-up's return button while it plays.
		closeUp.transform.Find("ani").gameObject.SetActive(true);
		Assert.False(On(closeUp, "return"));
		// With time=1 the step is still open at 0.5 seconds and done by 1.1 seconds, when the
		// return button comes back.
		UnityHost.Run(0.5f);
		Assert.True(Over(3) < 1);
		UnityHost.Run(0.6f);
		Assert.Equal(1, Over(3));
		Assert.True(On(closeUp, "return"));

		// showAnimOverText shows the ending text and completes on its own (baseGuizi) timer.
		Level.Build("- over\n  : showAnimOverText infoID=23 showTime=2 CallOverMethodString=4\n");
		// With showTime=2 the ending text is up and the step is still open at 1.5 seconds; it is
		// done by 2.2 seconds.
		UnityHost.Run(1.5f);
		Assert.True(GameObject.Find("Canvas_ui/Root/结局调文字") != null);
		Assert.True(Over(4) < 1);
		UnityHost.Run(0.7f);
		Assert.Equal(1, Over(4));

		// QGXQ2 goes out, holds, comes back, and only then completes.
		var q = Level.Build("- q\n  : QGXQ2 tra=@q/t start=0,0 end=10,0 time=1 CallOverMethodString=5\n  + t\n");
		UnityHost.Run(3f);
		Assert.True(Over(5) < 1);
		UnityHost.Run(0.3f);
		Assert.Equal(1, Over(5));
		Assert.Equal(0, q.transform.Find("t").localPosition.x, 2);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void StepsPickWhatToOpenFromWhatIsSaved()
	{
		Level.Start(2);
		// s12_7_chudian opens the next of its three objects on each enable, staying on the third.
		var c = Level.Build("- c\n  : s12_7_chudian objs=[@c/x;@c/y;@c/z] 完成后要打开的物体列表=[null]\n  - x\n  - y\n  - z\n");
		Assert.True(On(c, "x") && !On(c, "y"));
		c.SetActive(false);
		c.SetActive(true);
		Assert.True(On(c, "y") && !On(c, "z"));
		c.SetActive(false);
		c.SetActive(true);
		Assert.True(On(c, "z"));
		Assert.Equal("2", SQLManager.GetInstance().GetOtherInfo("chudian", "", 2, 1));

		// s1_zz1_weachBoCanGet opens the view of the shown picture.
		var w = Level.Build("- w\n  : s1_zz1_weachBoCanGet show=[@w/a0;@w/a1;@w/a2;@w/a3] info=[@w/i0;@w/i1] 完成后要打开的物体列表=[null] CallOverMethodString=6\n  - a0\n  - a1\n  - a2\n  - a3\n  - i0\n    + s1_fmh1\n  + i1\n    + s1_fmhuang1\n");
		// After one frame the third show object a2 is on and a0 is off, and index 6 is done.
		UnityHost.Step();
		Assert.True(On(w, "a2") && !On(w, "a0"));
		Assert.Equal(1, Over(6));

		// OverScene1 completes until its item is put, then only hides itself.
		var o1 = Level.Build("- o1\n  : OverScene1 CallOverMethodString=7\n");
		Assert.Equal(1, Over(7));
		SQLManager.GetInstance().SaveOverGuiZi(2, 1, 7, 0);
		SQLManager.GetInstance().ChangePutItemState("s1_zz1s1_guizi7_7", 2, 1, true);
		o1.SetActive(false);
		o1.SetActive(true);
		Assert.False(o1.activeSelf);
		Assert.True(Over(7) < 1);

		// The new-player teaching opens once, ever.
		Level.Build("- t1\n  : hasShowNewPlayerTeach CallOverMethodString=8\n");
		UnityHost.Step();
		SQLManager.GetInstance().SaveOverGuiZi(2, 1, 8, 0);
		Level.Build("- t2\n  : hasShowNewPlayerTeach CallOverMethodString=8\n");
		UnityHost.Step();
		Assert.True(Over(8) < 1);
		Assert.Equal(1, PlayerPrefs.GetInt("hasShowNewPlayerTeach"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void SceneObjectsShowTheChildThatTheSavedFlagsChoose()
	{
		Level.Start(2);
		// The same talk object is built twice, before and after a Qgxq1 step, to show that the
		// child it picks follows what that step saved.
		const string talk = "- t\n  : StartTalk showGo=@t/go\n  : IsOneBtnShow fristShow=@t/first talkedShow=@t/talked\n  - go\n  - first\n  - talked\n";
		var t = Level.Build(talk);
		Assert.True(On(t, "go") && On(t, "first") && !On(t, "talked"));
		Level.Build("- q\n  : Qgxq1\n");
		t = Level.Build(talk);
		Assert.True(!On(t, "go") && !On(t, "first") && On(t, "talked"));

		// The condition 2,1,9 is level 2, scene 1, index 9, the same index saved as done below
		// before the rebuild.
		const string cond = "- c\n  : tiaojiansele 条件=2,1,9 successTR=@c/yes noTR=@c/no\n  - yes\n  - no\n";
		var c = Level.Build(cond);
		Assert.True(On(c, "no") && !On(c, "yes"));
		SQLManager.GetInstance().SaveOverGuiZi(2, 1, 9, 1);
		c = Level.Build(cond);
		Assert.True(On(c, "yes") && !On(c, "no"));
		GameManager.GetInstance().setEventIsOk("evA");
		// evA stays on because that event was marked as done, and evB is turned off although it
		// was built switched on.
		var e = Level.Build("- e\n  : initEventno\n  - evA\n  + evB\n");
		Assert.True(On(e, "evA") && !On(e, "evB"));

		// Once a lookBoos4 step has run for a frame, a checkHasbook4 step built after it turns on
		// its x object.
		Level.Build("- l\n  : lookBoos4\n");
		UnityHost.Step();
		var b = Level.Build("- b\n  : checkHasbook4 gos=[@b/x]\n  - x\n");
		UnityHost.Step();
		Assert.True(On(b, "x"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void EnterAndExitTriggersMoveThroughThePanelsAndASceneShiftIsKept()
	{
		string data = Level.Start(2);
		const string scene = "- scene1\n  : scenePanel_common Cur_scene=1\n  : MoveMap Content=@scene1/c\n  + c\n    : RectTransform\n  + openGuiziRoot\n  + getItemRoot\n  + mask\n    : Image\n";
		var s1 = Level.Scene1(scene);
		// enterTX opens s1_guizi3 and hides both scene1 and itself; turning on the close-up's
		// exitTX child reverses that after one frame.
		var closeUp = Level.Build("- s1_guizi3\n  - back\n    : exitTX\n", null, false);
		var enter = Level.Build("- enter\n  : enterTX str=s1_guizi3\n");
		Assert.True(closeUp.activeSelf);
		Assert.False(s1.activeSelf);
		Assert.False(enter.activeSelf);
		closeUp.transform.Find("back").gameObject.SetActive(true);
		UnityHost.Step();
		Assert.False(closeUp.activeSelf);
		Assert.True(s1.activeSelf);

		// Moves scene1's content to x -120 and completes index 10; after a restart with the saved
		// data, one frame puts the content back at -120.
		Level.Build("- shift\n  : changeScenePosition ChangeSceneIndex=1 changeValue=-120 CallOverMethodString=10\n");
		Assert.Equal(-120, s1.transform.Find("c").localPosition.x);
		Assert.Equal(1, Over(10));
		Assert.Empty(UnityHost.Errors);
		Level.Start(2, 1, data);
		s1 = Level.Scene1(scene);
		UnityHost.Step();
		Assert.Equal(-120, s1.transform.Find("c").localPosition.x);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void CallCliclOpClicksItsStepOnceAndTheStepKeepsItsCheck()
	{
		Level.Start(2);
		// The open_guizi step under box requires index 1 to be done, so callCliclOp's click
		// completes index 11 only once index 1 is saved.
		const string plan = "- c\n  : callCliclOp go=@c/box\n  + box\n    : open_guizi isCheck=true checkStringList=[1] CallOverMethodString=11 完成后要打开的物体列表=[@c/box/inside]\n    + click\n    - inside\n";
		var c = Level.Build(plan);
		UnityHost.Step();
		Assert.True(Over(11) < 1);
		SQLManager.GetInstance().SaveOverGuiZi(2, 1, 1, 1);
		c = Level.Build(plan);
		UnityHost.Step();
		Assert.Equal(1, Over(11));
		Assert.True(On(c, "box/inside"));
		// A player's click on the step's "click" child opens it too.
		SQLManager.GetInstance().SaveOverGuiZi(2, 1, 11, 0);
		// A click on the click child completes index 11 again after it was cleared, without
		// callCliclOp.
		UnityHost.Click(c.transform.Find("box/click").gameObject);
		Assert.Equal(1, Over(11));
		Assert.Empty(UnityHost.Errors);
	}
}
