// Plays Unity's part for a scene like the SimpleGUIDemo's: builds it in code on the stand-in in stubs/,
// enables it, steps frames and clicks, drags and types as a user would, printing what comes back.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds a two-window menu, a notice creator, a pause menu and a small world scene from code, then
/// enables the scene and reports on the console after each simulated action. All GUI objects are
/// created under the GUI camera while it is inactive, and the explosion is held inactive the same
/// way. As a result, no component's Awake or OnEnable runs until its fields are wired. Element,
/// Label and Button are the shared builders: each makes a child object at a local offset, attaches
/// a component and gives it a sprite of the requested size. Main then alternates Host input with
/// frame steps and printed readings, ending with the Exit click.
/// </summary>
static class Program
{
	/// <summary>
	/// Every call in Main passes a parent that is inactive or an asset, so T is not woken here and
	/// is woken only after the caller has finished setting it up.
	/// </summary>
	static T Element<T>(string name, Component parent, float width, float height, float x, float y) where T : EGUI_Element
	{
		GameObject go = new GameObject(name);
		// Parenting comes first because setting parent keeps the world position, and a fresh
		// object sits at the world origin. Assigning localPosition afterwards therefore makes (x,
		// y) an offset from the parent.
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		T element = go.AddComponent<T>();
		// No SpriteRenderer is added here; the lookup relies on T bringing one, and it throws
		// NullReferenceException if T does not.
		element.GetComponent<SpriteRenderer>().sprite = new Sprite(width, height);
		return element;
	}

	static EGUI_Label Label(Component parent, string text, float x, float y)
	{
		// The text doubles as the object's name, which is also how a button's caption label gets
		// named.
		EGUI_Label label = Element<EGUI_Label>(text, parent, 2, 0.4f, x, y);
		label.gameObject.AddComponent<TextMesh>();
		label.currentText = text;
		return label;
	}

	static EGUI_Button Button(Component parent, string caption, float y, ButtonAction action)
	{
		EGUI_Button button = Element<EGUI_Button>(caption, parent, 2, 0.5f, 0, y);
		button.elementSkin.type = ElementType.Button;
		button.onClickAction = action;
		// The caption is a child centred on the button, so it moves, activates and wakes together
		// with the button.
		Label(button, caption, 0, 0);
		return button;
	}

	/// <summary>
	/// Counts real seconds in 0.02 frames, while game time grows by 0.02 × Time.timeScale per
	/// frame. The float sum of 0.02 can land just under the limit, so one extra frame may run, for
	/// example six instead of five for 0.1.
	/// </summary>
	static void Steps(float seconds)
	{
		for (float passed = 0; passed < seconds; passed += 0.02f)
		{
			Host.Step(0.02f);
		}
	}

	static void Main()
	{
		// The GUI camera with its manager: buttons pulse on hover with the preset's animation
		GameObject guiCamera = new GameObject("GUI Camera");
		// Held inactive while the GUI is assembled; enabling it later wakes the components
		// attached under it.
		guiCamera.SetActive(false);
		EGUI_Manager manager = guiCamera.AddComponent<EGUI_Manager>();
		manager.makePixelPerfect = true;
		// Read from the output folder; File.ReadAllText throws if Animations.xml is not there.
		manager.animationsPreset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Animations.xml")));
		StateAppearance pulse = new StateAppearance { animationType = AnimationType.Scale_Pulse };
		// The single skin, of type Button, gives an animation type only to its hover state; every
		// other state is a default StateAppearance.
		EGUI_ElementSkin buttonSkin = new EGUI_ElementSkin { type = ElementType.Button, awakeState = new StateAppearance(), hideState = new StateAppearance(), normalState = new StateAppearance(), pressedState = new StateAppearance(), hoverState = pulse, lockedState = new StateAppearance() };
		manager.elementSkins = new[] { buttonSkin };

		EGUI_Window main = Element<EGUI_Window>("Main Window", guiCamera.transform, 4, 4, 0, 0);
		main.elementSkin.awakeState.animationType = AnimationType.Move_From_Top;
		main.header = Element<EGUI_Image>("Header", main, 4, 0.5f, 0, 1.75f);
		Label(main, "Main menu", 0, 1.2f);
		EGUI_Button options = Button(main, "Options", 0.4f, ButtonAction.HideThis_ShowAnother);
		EGUI_Button exit = Button(main, "Exit", -0.4f, ButtonAction.ExitGame);

		EGUI_Window optionsWindow = Element<EGUI_Window>("Options Window", guiCamera.transform, 6, 5, 0, 0);
		// Deactivated before the GUI camera is enabled, so enabling the camera skips this window
		// and leaves its children unwoken. It is set as the recipient of the Options button.
		optionsWindow.gameObject.SetActive(false);
		options.actionRecipient = optionsWindow.gameObject;
		EGUI_Toggle fullscreen = Element<EGUI_Toggle>("Fullscreen", optionsWindow, 0.5f, 0.5f, -2, 2);
		fullscreen.Thumb = Element<EGUI_Image>("Mark", fullscreen, 0.3f, 0.3f, 0, 0);
		fullscreen.marked = true;
		fullscreen.onChangeAction = ToggleAction.SetFullscreen;
		EGUI_Slider volume = Element<EGUI_Slider>("Volume", optionsWindow, 4, 0.5f, 0, 1.2f);
		// Local x = 2 is the right end of the slider's 4-unit width centred at 0.
		volume.Thumb = Element<EGUI_Image>("Thumb", volume, 0.5f, 0.5f, 2, 0);
		volume.Thumb.draggable = true;
		volume.Thumb.alignedDrag = true;
		volume.Thumb.verticalAlignment = VerticalAlignment.Middle;
		GameObject volumeFill = new GameObject("Fill");
		volumeFill.transform.parent = volume.transform;
		volume.ProgressBG = volumeFill.AddComponent<SpriteRenderer>();
		volume.ProgressBG.sprite = new Sprite(0.5f, 0.5f);
		volume.onChangeAction = SliderAction.SetVolume;
		EGUI_PopupList quality = Element<EGUI_PopupList>("Quality", optionsWindow, 2, 0.4f, 0, 0.4f);
		string[] levels = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		quality.listElements = new EGUI_Element[levels.Length];
		for (int i = 0; i < levels.Length; i++)
		{
			// Entry i sits 0.4 × (i + 1) below the list, one 0.4-high row each: Fastest at -0.4,
			// Good (index 3) at -1.6 and Fantastic at -2.4.
			quality.listElements[i] = Element<EGUI_Image>(levels[i], quality, 2, 0.4f, 0, -0.4f * (i + 1));
		}
		quality.onChangeAction = PopupListAction.SetQuality;
		EGUI_TextField playerName = Element<EGUI_TextField>("Player Name", optionsWindow, 2, 0.4f, 0, -0.4f);
		// Ten is less than the 12 characters of the name typed later, so the printed label shows
		// how the field treats overlong input.
		playerName.maxTextLength = 10;
		EGUI_Label playerLabel = Label(playerName, "Player", 0, 0);
		EGUI_ProgressBar loading = Element<EGUI_ProgressBar>("Loading", optionsWindow, 4, 0.3f, 0, -1.2f);
		GameObject loadingFill = new GameObject("Fill");
		loadingFill.transform.parent = loading.transform;
		loadingFill.AddComponent<MeshRenderer>().material.mainTexture = new Texture();
		EGUI_Button back = Button(optionsWindow, "Back", -2, ButtonAction.HideThis_ShowPrevious);

		// A creator of notices, and a pause menu shown by Escape
		GameObject notice = Host.Prefab("Notice");
		Element<EGUI_Image>("Icon", notice.transform, 1, 1, 0, 0);
		GameObject notices = new GameObject("Notices");
		notices.transform.parent = guiCamera.transform;
		ElementsCreator creator = notices.AddComponent<ElementsCreator>();
		creator.positionOffset = new Vector3(3, 2, 0);
		// The caption must match the name later passed to CreateElementByName.
		creator.elementsPrefabs = new[] { new ElementPrefab { caption = "Notice", prefab = notice } };
		GameObject pauseMenu = new GameObject("Pause Menu");
		pauseMenu.SetActive(false);
		ShowBy showBy = guiCamera.AddComponent<ShowBy>();
		showBy.controlledObject = pauseMenu;
		showBy.pauseIfShown = true;

		// The world: a camera following the player, and an explosion that goes away
		GameObject player = new GameObject("Player");
		player.transform.localPosition = new Vector3(0, 0, 20);
		GameObject worldCamera = new GameObject("Main Camera") { tag = "MainCamera" };
		worldCamera.AddComponent<Camera>();
		worldCamera.AddComponent<SmoothFollow>().setTarget(player.transform);
		GameObject explosion = new GameObject("Explosion");
		// Created inactive so that timeOut is set before the destructor wakes.
		explosion.SetActive(false);
		explosion.AddComponent<TimedObjectDestructor>().timeOut = 1.5f;

		Screen.fullScreen = true;
		guiCamera.SetActive(true);
		explosion.SetActive(true);
		// The first of these frames runs Start on every woken behaviour; it then runs Update,
		// FixedUpdate and LateUpdate, as do the frames after it.
		Steps(0.1f);
		Console.WriteLine("Start: main window shown " + main.gameObject.activeSelf + ", options window shown " + optionsWindow.gameObject.activeSelf + ", animations from preset " + manager.animations.Length);

		// Enter and exit are sent directly rather than through Host.Click, so no press happens.
		// The scale is read at once, before any frame runs.
		exit.OnMouseEnter();
		Vector3 pulsed = exit.transform.localScale;
		Steps(0.3f);
		exit.OnMouseExit();
		Console.WriteLine("Hover Exit: it pulses from scale " + pulsed + " back to " + exit.transform.localScale);

		// A click takes two frames: enter and down, a frame, then up-as-button and another frame.
		Host.Click(options.gameObject);
		Steps(0.5f);
		Console.WriteLine("Click Options: main window shown " + main.gameObject.activeSelf + ", options window shown " + optionsWindow.gameObject.activeSelf + " at " + optionsWindow.transform.localPosition);

		Host.Click(fullscreen.gameObject);
		Console.WriteLine("Click Fullscreen: Screen.fullScreen " + Screen.fullScreen);

		Input.mousePosition = new Vector3(600, 420, 0);
		// The press happens at the mouse position set above, and the drag then moves it 100 pixels
		// left on the same row.
		Host.Drag(volume.Thumb.gameObject, new Vector3(500, 420, 0));
		Console.WriteLine("Drag volume thumb to the middle of its right half: AudioListener.volume " + AudioListener.volume);

		Host.Click(quality.gameObject);
		Host.Click(quality.listElements[3].gameObject);
		Console.WriteLine("Open quality list, click Good: quality level " + QualitySettings.GetQualityLevel());

		Host.Click(playerName.gameObject);
		// Throws NullReferenceException if the click opened no keyboard. Each change gets its own
		// frame, so code running in Update sees the typed text first and the closed keyboard
		// after.
		TouchScreenKeyboard.lastOpened.text = "Ada Lovelace";
		Host.Step(0.02f);
		TouchScreenKeyboard.lastOpened.active = false;
		Host.Step(0.02f);
		Console.WriteLine("Type \"Ada Lovelace\" in the name field: label shows \"" + playerLabel.GetText() + "\"");

		loading.SetCurrentValue(42.127f);
		Console.WriteLine("Loading progress set to 42.127: " + loading.GetCurrentValue());

		Host.Click(back.gameObject);
		// Captured right after the Back click's two frames, before the half second of further
		// steps.
		Vector3 slide = main.transform.localPosition;
		Steps(0.5f);
		Console.WriteLine("Click Back: main window shown " + main.gameObject.activeSelf + ", sliding in from " + slide + " to " + main.transform.localPosition + ", options window shown " + optionsWindow.gameObject.activeSelf);

		creator.CreateElementByName("Notice");
		// GetChild(0) throws ArgumentOutOfRangeException if nothing was placed under Notices.
		Console.WriteLine("Create a Notice: " + notices.transform.GetChild(0).name + " at " + notices.transform.GetChild(0).localPosition);

		// keyUp lasts for a single Step, so the second press has to be set again before its frame.
		Input.keyUp = KeyCode.Escape;
		Host.Step(0.02f);
		Console.WriteLine("Escape: pause menu shown " + pauseMenu.activeSelf + ", time scale " + Time.timeScale);
		Input.keyUp = KeyCode.Escape;
		Host.Step(0.02f);
		Console.WriteLine("Escape again: pause menu shown " + pauseMenu.activeSelf + ", time scale " + Time.timeScale);

		Steps(2);
		Console.WriteLine("Camera follows the player at " + worldCamera.transform.position + ", looking at it down " + worldCamera.transform.eulerAngles.x.ToString("0.0") + " degrees");
		Console.WriteLine("Explosion destroyed after its time out: " + !explosion);

		Host.Click(exit.gameObject);
		Console.WriteLine("Click Exit: Application quitting " + Application.quitting);
	}
}
