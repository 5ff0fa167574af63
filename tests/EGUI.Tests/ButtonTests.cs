using UnityEngine;
using Xunit;

public class ButtonTests : SceneTest
{
	[Fact]
	public void ClickPerformsEachAction()
	{
		Recorder recorder = gui.AddComponent<Recorder>();
		EGUI_Image window = Element<EGUI_Image>("Window", gui.transform, 4, 3);
		EGUI_Button button = Element<EGUI_Button>("Button", window, 1, 0.5f);
		gui.SetActive(true);

		// Sets the action and its parameter before each click; every Host.Click also steps two
		// frames.
		void Click(ButtonAction action, string parameter)
		{
			button.onClickAction = action;
			button.parameter = parameter;
			Host.Click(button.gameObject);
		}
		// Custom calls the named method on the recipient object, here Recorder.Receive on the GUI
		// root, passing the parameter.
		button.actionRecipient = gui;
		button.callFunction = "Receive";
		Click(ButtonAction.Custom, "sent");
		Assert.Equal("sent", recorder.received);
		Click(ButtonAction.LoadLevel, "Level2");
		Assert.Equal("Level2", Application.loadedLevelName);
		// RestartLevel loads the level already loaded, so the number set here must stay.
		Application.loadedLevel = 3;
		Click(ButtonAction.RestartLevel, null);
		Assert.Equal(3, Application.loadedLevel);
		// Quality goes 4, 3, 2 and back up to 3.
		Click(ButtonAction.SetQuality, "4");
		Click(ButtonAction.DecQuality, null);
		Click(ButtonAction.DecQuality, null);
		Click(ButtonAction.IncQuality, null);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		// SetResolution parses width and height from the parameter and keeps full screen on.
		Screen.fullScreen = true;
		Click(ButtonAction.SetResolution, "1024x768");
		Assert.Equal((1024, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
		Click(ButtonAction.OpenURL, "http://localhost/");
		Assert.Equal("http://localhost/", Application.openedURL);
		// SoundSwitch flips the listener volume between 0 and 1.
		Click(ButtonAction.SoundSwitch, null);
		Assert.Equal(0, AudioListener.volume);
		Click(ButtonAction.SoundSwitch, null);
		Assert.Equal(1, AudioListener.volume);
		Click(ButtonAction.ExitGame, null);
		Assert.True(Application.quitting);
	}

	[Fact]
	public void ShowAndHideActionsGoFromWindowToWindowAndBack()
	{
		EGUI_Image main = Element<EGUI_Image>("Main", gui.transform, 4, 3);
		EGUI_Button open = Element<EGUI_Button>("Open", main, 1, 0.5f);
		EGUI_Button peek = Element<EGUI_Button>("Peek", main, 1, 0.5f);
		EGUI_Image options = Element<EGUI_Image>("Options", gui.transform, 4, 3);
		EGUI_Button back = Element<EGUI_Button>("Back", options, 1, 0.5f);
		options.gameObject.SetActive(false);
		open.onClickAction = ButtonAction.HideThis_ShowAnother;
		open.actionRecipient = options.gameObject;
		peek.onClickAction = ButtonAction.ShowAnother;
		peek.actionRecipient = options.gameObject;
		back.onClickAction = ButtonAction.HideThis_ShowPrevious;
		gui.SetActive(true);

		// HideThis_ShowAnother hides the button's window, shows the recipient and makes main the
		// sender of the shown window's children; HideThis_ShowPrevious on back then returns to
		// main.
		Host.Click(open.gameObject);
		Assert.False(main.gameObject.activeSelf);
		Assert.True(options.gameObject.activeSelf);
		Assert.Same(main.gameObject, back.senderObject);
		Host.Click(back.gameObject);
		Assert.True(main.gameObject.activeSelf);
		Assert.False(options.gameObject.activeSelf);

		// ShowAnother shows the recipient while the button's own window stays open.
		Host.Click(peek.gameObject);
		Assert.True(main.gameObject.activeSelf && options.gameObject.activeSelf);
		back.onClickAction = ButtonAction.HideThis;
		Host.Click(back.gameObject);
		Assert.False(options.gameObject.activeSelf);
		Host.Click(peek.gameObject);
		peek.onClickAction = ButtonAction.HideThis;
		Host.Click(peek.gameObject);
		Assert.False(main.gameObject.activeSelf);
		// ShowPrevious shows back's sender, still main, without hiding options.
		back.onClickAction = ButtonAction.ShowPrevious;
		Host.Click(back.gameObject);
		Assert.True(main.gameObject.activeSelf && options.gameObject.activeSelf);

		// With time scale 0 the clicks' frames do not advance time; Resume sets it back to 1 and,
		// as expected here, leaves both windows inactive.
		Time.timeScale = 0;
		peek.onClickAction = ButtonAction.Resume;
		Host.Click(peek.gameObject);
		Assert.False(main.gameObject.activeSelf || options.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}
}
