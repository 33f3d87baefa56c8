/*
 * Checks the settings and sound panels in the home and game scenes. PanelManager.isUiShow is the
 * flag that a UI panel is open, and each close must clear it. The voice test keeps the data
 * returned by GameHost.Fresh and passes it to a second Fresh, so a new run reads the saved
 * volumes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J40: settings and sound (setingPanel, voicePanel, taskPanel, returnOnly, audioManager, addMusicManager).</summary>
public class J40_SettingsSoundTests
{
	const string Home = "Canvas_ui/Root/homePanel";

	[Fact]
	public void VoicePanelSlidersSetTheVolumesWhichSurviveARestart()
	{
		// data is kept so that the restart below reuses the same saved state.
		string data = GameHost.Fresh();
		GameHost.Load("home");
		UnityHost.Click(Home + "/root/voice_btn");
		var panel = GameHost.Find(Home + "/voicePanel");
		Assert.True(PanelManager.isUiShow);
		panel.transform.Find("root/mainVoice").GetComponent<Slider>().value = 0.3f;
		panel.transform.Find("root/effectVoice").GetComponent<Slider>().value = 0.6f;
		UnityHost.Run(1.5f);
		// The first AudioSource on homePanel follows mainVoice, checked after a 1.5 s wait.
		var music = GameHost.Find(Home).GetComponents<AudioSource>()[0];
		Assert.Equal(0.3f, music.volume, 3);
		UnityHost.Click(Home + "/voicePanel/root/close");
		UnityHost.Run(0.5f);
		Assert.Null(GameHost.Find(Home + "/voicePanel"));
		Assert.False(PanelManager.isUiShow);

		GameHost.Fresh(data);
		GameHost.Load("home");
		UnityHost.Click(Home + "/root/voice_btn");
		Assert.Equal(0.3f, GameHost.Find(Home + "/voicePanel/root/mainVoice").GetComponent<Slider>().value, 3);
		Assert.Equal(0.6f, GameHost.Find(Home + "/voicePanel/root/effectVoice").GetComponent<Slider>().value, 3);
		GameHost.NoErrors();
	}

	[Fact]
	public void SettingsMenuFromTheGameSceneRunsItsButtonAndAlwaysCloses()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		GameManager.GetInstance().loadLevel(1);
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "gameScene", 10));
		UnityHost.Run(1);
		const string Ui = "Canvas_ui/Root/uiPanel";
		// The store button opens the shop on the UI root, then the menu closes and the flag drops.
		GameHost.Find(Ui).transform.Find("Button_setting").gameObject.SetActive(true);
		// Button_setting is activated by hand just before this click.
		UnityHost.Click(Ui + "/Button_setting");
		Assert.True(PanelManager.isUiShow);
		UnityHost.Click(Ui + "/setingPanel/root/storeBtn");
		UnityHost.Step();
		Assert.NotNull(GameHost.Find("Canvas_ui/Root/shopPanel"));
		Assert.Null(GameHost.Find(Ui + "/setingPanel"));
		Assert.False(PanelManager.isUiShow);
		// Return only closes; home goes through the loading scene.
		UnityHost.Click(Ui + "/Button_setting");
		// returnBtn only closes the menu. The scene stays gameScene.
		UnityHost.Click(Ui + "/setingPanel/root/returnBtn");
		UnityHost.Step();
		Assert.Null(GameHost.Find(Ui + "/setingPanel"));
		Assert.Equal("gameScene", UnityHost.ActiveScene);
		UnityHost.Click(Ui + "/Button_setting");
		UnityHost.Click(Ui + "/setingPanel/root/goHomeBtn");
		Assert.True(UnityHost.RunUntil(() => UnityHost.ActiveScene == "home", 10));
		GameHost.NoErrors();
	}

	[Fact]
	public void TaskPanelClosesAfterItsTweenAndReturnOnlyGoesBackAPanel()
	{
		GameHost.Fresh();
		GameHost.Load("home");
		var task = PanelManager.GetInstance().LoadOther("Prefabs/public/taskPanel", GameHost.Find("Canvas_ui/Root").transform);
		UnityHost.Step();
		Assert.True(PanelManager.isUiShow);
		UnityHost.Click(task.transform.Find("root/close").gameObject);
		// 0.6 s covers the close tween. After it the panel is destroyed and the flag is cleared.
		UnityHost.Run(0.6f);
		Assert.True(task == null);
		Assert.False(PanelManager.isUiShow);

		var root = GameHost.Find("Canvas_scene/PanelRoot").transform;
		GameHost.Obj("scene1", root, false);
		var closeUp = GameHost.Obj("closeUp1", root, false);
		GameHost.Obj("return", closeUp.transform).transform.parent.gameObject.AddComponent<returnOnly>();
		// scene1 is loaded first and closeUp1 after it, so returnOnly on closeUp1 hides it and
		// shows scene1 again.
		PanelManager.GetInstance().Load("", "scene1", false, false);
		PanelManager.GetInstance().Load("", "closeUp1", true, false);
		UnityHost.Step();
		UnityHost.Click(closeUp.transform.Find("return").gameObject);
		Assert.False(closeUp.activeSelf);
		Assert.True(root.Find("scene1").gameObject.activeSelf);
		GameHost.NoErrors();
	}
}

