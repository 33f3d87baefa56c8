using UnityEngine;
using Xunit;

/// <summary>J9: the puzzle-step framework (baseGuizi, guiziContl, scenePanel_common).</summary>
public class J09_StepFrameworkTests
{

	const string CloseUp = @"
- s1_guizi1
  : Image
  : guiziContl
  + return
    : Image
  + op1
    : baseGuizi CallOverMethodString=1 saveOpenInfoKey=g2_s1_op1 DefaultValue=true xiaoGameIdKey=g2_lock 完成后要打开的物体列表=[@s1_guizi1/op2] 完成后要关闭的物体列表=[@s1_guizi1/op1/lid] overGetItemNameList=[g2_coin] overDesotryItemNameList=[g2_key] Overed_Dont_Open_guizi_stringList=[2] over_Aoto_close=true OverChangeHelpPage=1
    + pass
      : Image
    + lid
  - op2
    : baseGuizi saveOpenInfoKey=g2_s1_op2
";

	static Transform OpenCloseUp()
	{
		var closeUp = Level.Build(CloseUp, null, false);
		UnityHost.Click("Canvas_scene/PanelRoot/scene1/btn_1");
		UnityHost.Run(0.5f);
		return closeUp.transform;
	}

	/// <summary>The store as the game sets it up: PayManager with its Unity IAP back-end beside it.</summary>
	const string Store = @"
- Pay
  : unityPay
  : PayManager paybase=@Pay
";

	[Fact]
	public void PaidPassCompletesTheStepSavesItsFlagsAndClosesTheCloseUp()
	{
		string data = Level.Start(2);
		Level.Build(Store);
		Level.Scene1(Level.ScenePlan);
		Level.Hold("g2_key");
		var closeUp = OpenCloseUp();
		Assert.True(closeUp.gameObject.activeSelf);
		var op1 = closeUp.Find("op1").GetComponent<baseGuizi>();
		Assert.False(closeUp.Find("op2").gameObject.activeSelf);

		// The pass button asks for the purchase; the billing stand-in leaves it unpaid until the test pays.
		op1.showPassBtn();
		UnityHost.Click(closeUp.Find("op1/pass").gameObject);
		UnityHost.Run(1);
		Assert.True(SQLManager.GetInstance().GetOverGuiZi(2, 1, 1) < 1);
		Assert.Equal("g2_lock", GameManager.xiaoGame);

		UnityEngine.Purchasing.StoreStandIn.CompletePurchase(PayManager.GAMEPASS);
		Assert.Equal(1, PlayerPrefs.GetInt("xiaoGamePass" + "g2_lock"));
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(2, 1, 1));
		Assert.True(closeUp.Find("op2").gameObject.activeSelf);
		Assert.True(SQLManager.GetInstance().GetOPState("g2_s1_op2", 2, 1, false));
		Assert.False(closeUp.Find("op1/lid").gameObject.activeSelf);
		Assert.Equal(new[] { "g2_coin", "item", "item", "item", "item" }, Level.Bag);
		Assert.False(GameObject.Find("Canvas_scene/PanelRoot/scene1/btn_2") != null);
		Assert.Equal(1, PlayerPrefs.GetInt("PageOpOver2_1"));

		// The close-up closes by itself and the scene shows again.
		UnityHost.Run(1);
		Assert.False(closeUp.gameObject.activeSelf);
		Assert.True(GameObject.Find("Canvas_scene/PanelRoot/scene1") != null);
		Assert.Empty(UnityHost.Errors);

		// After a restart the scene and the close-up come back as they were left.
		Level.Start(2, 1, data);
		Level.Scene1(Level.ScenePlan);
		closeUp = OpenCloseUp();
		Assert.True(closeUp.Find("op2").gameObject.activeSelf);
		Assert.False(closeUp.Find("op1/pass").gameObject.activeSelf);
		Assert.False(GameObject.Find("Canvas_scene/PanelRoot/scene1/btn_2") != null);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void GetCanOpNeedsEverySavedCheckAndGuardsThePassButton()
	{
		Level.Start(2);
		var step = Level.Build(@"
- op
  : baseGuizi isCheck=true checkStringList=[3;2,4;9,2,5] xiaoGameIdKey=g2_lock CallOverMethodString=7
  - pass
    : Image
").GetComponent<baseGuizi>();
		var sql = SQLManager.GetInstance();
		sql.SaveOverGuiZi(2, 1, 3, 1);
		sql.SaveOverGuiZi(2, 2, 4, 1);
		Assert.False(step.GetCanOp());
		step.showPassBtn();
		Assert.False(step.transform.Find("pass").gameObject.activeSelf);
		// The three-part form ignores its first part and checks this level.
		sql.SaveOverGuiZi(2, 2, 5, 1);
		Assert.True(step.GetCanOp());

		// A step that may not run yet answers the pass with a tip and asks for no purchase.
		sql.SaveOverGuiZi(2, 2, 5, 0);
		step.transform.Find("pass").gameObject.SetActive(true);
		UnityHost.Click(step.transform.Find("pass").gameObject);
		Assert.Equal("", GameManager.xiaoGame);
		Assert.True(sql.GetOverGuiZi(2, 1, 7) < 1);

		// A pass bought before completes the step at once, whatever its checks.
		PlayerPrefs.SetInt("xiaoGamePass" + "g2_lock", 1);
		UnityHost.Click(step.transform.Find("pass").gameObject);
		Assert.Equal(1, sql.GetOverGuiZi(2, 1, 7));
		UnityHost.Run(1);
		Assert.Empty(UnityHost.Errors);
	}
}
