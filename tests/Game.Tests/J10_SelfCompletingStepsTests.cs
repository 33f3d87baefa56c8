using UnityEngine;
using Xunit;

/// <summary>J10: steps that complete by themselves when shown (updataSJ, checkBoolsOpen …).</summary>
public class J10_SelfCompletingStepsTests
{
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
		string data = Level.Start(2);
		Level.Scene1(Level.ScenePlan);
		// The task button as the player left it after reading the tasks (uiManager.Click).
		var task = GameObject.Find("Canvas_ui/Root/uiPanel/Button_task").transform;
		task.Find("1").gameObject.SetActive(true);
		task.Find("2").gameObject.SetActive(false);
		Level.Open(CloseUp);
		Assert.True(GameObject.Find("Canvas_ui/Root/UpdataSJ") != null);
		Assert.False(task.Find("1").gameObject.activeSelf);
		Assert.True(task.Find("2").gameObject.activeSelf);
		Assert.Equal("g2_task1", PlayerPrefs.GetString("taskManagerText"));
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 8));
		UnityHost.Run(3.5f);
		Assert.True(GameObject.Find("Canvas_ui/Root/UpdataSJ") == null);
		Assert.Empty(UnityHost.Errors);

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
		var gate = Level.Build(plan);
		Assert.False(gate.activeSelf);
		Assert.True(SQLManager.GetInstance().GetOverGuiZi(2, 1, 9) < 1);
		SQLManager.GetInstance().SaveOverGuiZi(2, 1, 1, 1);
		gate.SetActive(true);
		Assert.True(gate.activeSelf);
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 9));
		Assert.Empty(UnityHost.Errors);
	}
}
