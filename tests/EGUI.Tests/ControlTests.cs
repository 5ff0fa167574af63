using UnityEngine;
using Xunit;

public class ControlTests : SceneTest
{
	/// <summary>
	/// A 2 by 0.5 label with a TextMesh to write to; currentText is the text it starts with.
	/// </summary>
	EGUI_Label Label(Component parent, string text)
	{
		EGUI_Label label = Element<EGUI_Label>("Label", parent, 2, 0.5f);
		label.gameObject.AddComponent<TextMesh>();
		label.currentText = text;
		return label;
	}

	[Fact]
	public void LabelShowsAndFollowsTextKeepsItWhenLockedAndTakesAppearanceColour()
	{
		Font font = new Font();
		EGUI_Label label = Label(gui.transform, "Hello");
		label.font = font;
		label.fontSize = 20;
		label.elementSkin.hoverState.color = Color.red;
		gui.SetActive(true);
		// After one frame the label's text, font and size are on the TextMesh.
		Host.Step(0.02f);

		TextMesh mesh = label.GetComponent<TextMesh>();
		Assert.Equal("Hello", mesh.text);
		Assert.Same(font, mesh.font);
		Assert.Equal(20, mesh.fontSize);
		// Changing currentText directly shows in GetText after a frame.
		label.currentText = "Changed";
		Host.Step(0.02f);
		Assert.Equal("Changed", label.GetText());
		// SetText writes the mesh at once, without waiting for a frame.
		label.SetText("Set");
		Assert.Equal("Set", mesh.text);
		Font other = new Font();
		// InitLabel sets text, font and size together; font and size reach the mesh after a frame.
		label.InitLabel("Init", other, 12);
		Host.Step(0.02f);
		Assert.Equal("Init", label.currentText);
		Assert.Same(other, mesh.font);
		Assert.Equal(12, mesh.fontSize);
		// The hover colour goes to the TextMesh's colour.
		label.OnMouseEnter();
		Assert.Equal(Color.red, mesh.color);

		// A locked label ignores both SetText and InitLabel, so the text set before stays.
		label.Lock(true);
		label.SetText("Locked");
		label.InitLabel("Locked", font, 12);
		Assert.Equal("Init", label.GetText());
	}

	[Fact]
	public void TextFieldTypesCutTextIntoItsLabelAndSendsItWhenDone()
	{
		Recorder recorder = gui.AddComponent<Recorder>();
		EGUI_TextField field = Element<EGUI_TextField>("Field", gui.transform, 2, 0.5f);
		EGUI_Label label = Label(field, "Name");
		// maxTextLength 5 cuts typed text to its first five characters.
		field.maxTextLength = 5;
		field.onChangeAction = TextFieldAction.Custom;
		field.actionRecipient = gui;
		field.callFunction = "Receive";
		gui.SetActive(true);
		Host.Step(0.02f);
		// The label's collider is turned off, so clicks reach the field.
		Assert.False(label.GetComponent<Collider2D>().enabled);

		// Clicking opens the keyboard with the label's current text.
		Host.Click(field.gameObject);
		Assert.Equal("Name", TouchScreenKeyboard.lastOpened.text);
		// Typing shows in the label after a frame, cut to five characters: Stranger becomes Stran.
		TouchScreenKeyboard.lastOpened.text = "Stranger";
		Host.Step(0.02f);
		Assert.Equal("Stran", label.GetText());
		// Closing the keyboard sends the cut text to the recipient.
		TouchScreenKeyboard.lastOpened.active = false;
		Host.Step(0.02f);
		Assert.Equal("Stran", recorder.received);

		// Second round: typed text shows while the keyboard is open, but a cancelled close puts
		// back the last sent text and sends nothing new.
		Host.Click(field.gameObject);
		TouchScreenKeyboard.lastOpened.text = "Other";
		Host.Step(0.02f);
		Assert.Equal("Other", label.GetText());
		TouchScreenKeyboard.lastOpened.active = false;
		TouchScreenKeyboard.lastOpened.wasCanceled = true;
		Host.Step(0.02f);
		Assert.Equal("Stran", label.GetText());
		Assert.Equal("Stran", recorder.received);
	}

	[Fact]
	public void ToggleFlipsMarkShowsItsThumbAndPerformsEachAction()
	{
		Recorder recorder = gui.AddComponent<Recorder>();
		EGUI_Image window = Element<EGUI_Image>("Window", gui.transform, 4, 3);
		EGUI_Image other = Element<EGUI_Image>("Other", gui.transform, 1, 1);
		EGUI_Toggle toggle = Element<EGUI_Toggle>("Toggle", window, 0.5f, 0.5f);
		// The thumb is the mark: active while marked, inactive otherwise.
		toggle.Thumb = Element<EGUI_Image>("Thumb", toggle, 0.3f, 0.3f);
		toggle.marked = true;
		toggle.onChangeAction = ToggleAction.SetFullscreen;
		// Starting marked and in full screen, each click flips marked and sets full screen to the
		// new value.
		Screen.fullScreen = true;
		other.gameObject.SetActive(false);
		gui.SetActive(true);

		Host.Click(toggle.gameObject);
		Assert.False(toggle.marked);
		Assert.False(toggle.Thumb.gameObject.activeSelf);
		Assert.False(Screen.fullScreen);
		Host.Click(toggle.gameObject);
		Assert.True(toggle.Thumb.gameObject.activeSelf);
		Assert.True(Screen.fullScreen);

		// Marked is true again, so the first click hides the cursor and the second shows it.
		toggle.onChangeAction = ToggleAction.ShowCursor;
		Host.Click(toggle.gameObject);
		Assert.False(Cursor.visible);
		Host.Click(toggle.gameObject);
		Assert.True(Cursor.visible);
		// Two clicks leave the recipient active, and it gets the toggle's window as its sender.
		toggle.onChangeAction = ToggleAction.SetActivation;
		toggle.actionRecipient = other.gameObject;
		Host.Click(toggle.gameObject);
		Host.Click(toggle.gameObject);
		Assert.True(other.gameObject.activeSelf);
		Assert.Same(window.gameObject, other.senderObject);
		// Custom sends the new marked value, false after this click, as a boxed bool.
		toggle.onChangeAction = ToggleAction.Custom;
		toggle.actionRecipient = gui;
		toggle.callFunction = "Receive";
		Host.Click(toggle.gameObject);
		Assert.Equal(false, recorder.received);
	}

	/// <summary>
	/// Builds a slider 4 units long along its axis, with a draggable 0.5-unit thumb and a child
	/// named Progress that holds a sprite. The test expects the slider to take that child as its
	/// progress background.
	/// </summary>
	EGUI_Slider Slider(bool vertical)
	{
		EGUI_Slider slider = Element<EGUI_Slider>("Slider", gui.transform, vertical ? 0.5f : 4, vertical ? 4 : 0.5f);
		slider.isVertical = vertical;
		slider.Thumb = Element<EGUI_Image>("Thumb", slider, 0.5f, 0.5f);
		slider.Thumb.draggable = true;
		GameObject background = new GameObject("Progress");
		background.transform.parent = slider.transform;
		background.AddComponent<SpriteRenderer>().sprite = new Sprite(0.5f, 0.5f);
		slider.onChangeAction = SliderAction.SetVolume;
		gui.SetActive(true);
		Host.Step(0.02f);
		return slider;
	}

	[Fact]
	public void DraggingSliderThumbSetsValueProgressAndVolume()
	{
		EGUI_Slider slider = Slider(false);

		// The drag puts the thumb at screen (500, 300), world (1, 0); on a slider from -2 to 2
		// that is (1 + 2) / 4 = 75.
		Host.Drag(slider.Thumb.gameObject, new Vector3(500, 300, 0));
		Assert.Equal("Progress", slider.ProgressBG.name);
		Assert.Equal(75, slider.GetCurrentValue());
		Assert.Equal(0.75f, AudioListener.volume, 3);
		// The background spans from the left end at -2 to the thumb at 1: scale 3 matches 0.75 ×
		// 4, and its centre is -2 + 3 / 2 = -0.5.
		Near(new Vector3(3, 1, 1), slider.ProgressBG.transform.localScale);
		Near(new Vector3(-0.5f, 0, 0), slider.ProgressBG.transform.localPosition);
	}

	[Fact]
	public void VerticalSliderTakesValueFromThumbHeightAndSendsCustomValue()
	{
		Recorder recorder = gui.AddComponent<Recorder>();
		EGUI_Slider slider = Slider(true);
		slider.onChangeAction = SliderAction.Custom;
		slider.actionRecipient = gui;
		slider.callFunction = "Receive";

		// Screen (400, 200) is world (0, -1); from -2 to 2 upward that is (-1 + 2) / 4 = 25, sent
		// as a float.
		Host.Drag(slider.Thumb.gameObject, new Vector3(400, 200, 0));
		Assert.Equal(25, slider.GetCurrentValue());
		Assert.Equal(25f, (float)recorder.received, 3);
		// The background grows from the bottom: 0.25 × 4 = 1, with centre -2 + 1 / 2 = -1.5.
		Near(new Vector3(1, 1, 1), slider.ProgressBG.transform.localScale);
		Near(new Vector3(0, -1.5f, 0), slider.ProgressBG.transform.localPosition);
	}

	[Fact]
	public void ProgressBarClampsValueSetsFillAndKeepsItWhenLocked()
	{
		EGUI_ProgressBar bar = Element<EGUI_ProgressBar>("Bar", gui.transform, 4, 0.5f);
		GameObject fill = new GameObject("Fill");
		fill.transform.parent = bar.transform;
		// The fill's texture starts clamped; enabling the bar switches it to repeat.
		fill.AddComponent<MeshRenderer>().material.mainTexture = new Texture { wrapMode = TextureWrapMode.Clamp };
		gui.SetActive(true);
		Host.Step(0.02f);
		Assert.Equal(TextureWrapMode.Repeat, bar.ProgressBG.material.mainTexture.wrapMode);

		// Values are clamped to the range 0 to 100.
		bar.SetCurrentValue(150);
		Assert.Equal(100, bar.GetCurrentValue());
		// The stored value is rounded to two decimals, 25.46.
		bar.SetCurrentValue(25.4567f);
		Assert.Equal(25.46f, bar.GetCurrentValue());
		// Texture and fill follow the unrounded 25.4567: texture repeat 25.4567 / 10, fill width
		// 0.254567 × 4 = 1.01827 from the left end, centre -2 + 1.01827 / 2 = -1.49087.
		Assert.Equal(2.54567f, bar.ProgressBG.material.mainTextureScale.x, 3);
		Near(new Vector3(1.01827f, 1, 1), fill.transform.localScale);
		Near(new Vector3(-1.49087f, 0, 0), fill.transform.localPosition);
		bar.SetCurrentValue(-5);
		Assert.Equal(0, bar.GetCurrentValue());

		// Once the bar is locked, a new value is not kept and 40 remains.
		bar.SetCurrentValue(40);
		Host.Step(0.02f);
		bar.Lock(true);
		bar.SetCurrentValue(80);
		Host.Step(0.02f);
		Assert.Equal(40, bar.GetCurrentValue());
	}

	[Fact]
	public void PopupListShowsChosenElementOpensAndChoosesQuality()
	{
		// The manager's skin for list entries, with a red normal state, is expected to be given to
		// every entry.
		EGUI_ElementSkin elementSkin = Skin(ElementType.PopupList_Element);
		elementSkin.normalState.color = Color.red;
		manager.elementSkins = new[] { elementSkin };
		EGUI_PopupList list = Element<EGUI_PopupList>("Quality", gui.transform, 2, 0.5f);
		string[] names = { "Fastest", "Fast", "Simple", "Good" };
		list.listElements = new EGUI_Element[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			list.listElements[i] = Element<EGUI_Image>(names[i], list, 2, 0.5f);
			// Entries start stacked below the list, each 0.5 units lower than the one before.
			list.listElements[i].transform.localPosition = new Vector3(0, -0.5f * (i + 1), 0);
		}
		list.onChangeAction = PopupListAction.SetQuality;
		gui.SetActive(true);
		Host.Step(0.02f);
		// At start only the chosen entry, the first, is shown, and it is moved onto the list's own
		// place.
		Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(list.listElements, e => e.gameObject.activeSelf));
		Assert.Equal(Vector3.zero, list.listElements[0].transform.localPosition);

		// Opening shows every entry at its own place again and hands each the manager's entry
		// skin.
		Host.Click(list.gameObject);
		Assert.All(list.listElements, e => Assert.True(e.gameObject.activeSelf));
		Near(new Vector3(0, -0.5f, 0), list.listElements[0].transform.localPosition);
		Assert.Equal(ElementType.PopupList_Element, list.listElements[3].elementSkin.type);
		Assert.Equal(Color.red, list.listElements[3].elementSkin.normalState.color);
		// Choosing entry 3 sets quality 3, the entry's index; it is then the only entry shown,
		// moved onto the list, with its collider off so clicks reach the list.
		Host.Click(list.listElements[3].gameObject);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(list.listElements, e => e.gameObject.activeSelf));
		Assert.False(list.listElements[3].GetComponent<Collider2D>().enabled);
		Assert.Equal(Vector3.zero, list.listElements[3].transform.localPosition);
	}

	[Fact]
	public void WindowHeaderShowsWindowsStatesWithoutItsOwnCollider()
	{
		EGUI_Window window = Element<EGUI_Window>("Window", gui.transform, 4, 3);
		window.header = Element<EGUI_Image>("Header", window, 4, 0.5f);
		window.header.elementSkin.hoverState.color = Color.red;
		window.header.elementSkin.pressedState.color = new Color(0, 1, 0, 1);
		gui.SetActive(true);
		Host.Step(0.02f);
		SpriteRenderer header = window.header.GetSpriteRenderer();

		// The header's collider is off, and the window's own mouse events set the header's
		// colours: hover red, pressed green, hover again on release, normal white on exit.
		Assert.False(window.header.GetComponent<Collider2D>().enabled);
		window.OnMouseEnter();
		Assert.Equal(Color.red, header.color);
		window.OnMouseDown();
		Assert.Equal(new Color(0, 1, 0, 1), header.color);
		window.OnMouseUpAsButton();
		Assert.Equal(Color.red, header.color);
		window.OnMouseExit();
		Assert.Equal(Color.white, header.color);
	}
}
