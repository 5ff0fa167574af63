/*
 * Checks how elements play the manager's animations, one 0.02 s Host.Step at a time. It covers
 * hiding before deactivation, a delayed and slowed state animation, an appearance asked for
 * mid-animation, an XML preset given to the manager, and saving and loading presets. The expected
 * numbers follow from each key's time being spent moving from that key toward the next one, ending
 * on the element's own state.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AnimationTests : SceneTest
{
	[Fact]
	public void HidingPlaysHideStateThenDeactivatesAndChildrenInheritTheSender()
	{
		// animateColor is false, so the renderer is expected to end in the hide state's red rather
		// than an animated colour; the first key lasts 0.5 s.
		manager.animations = new[] { new EGUI_Animation { type = AnimationType.Disappear, animateColor = false, animationKeys = new[] { new AnimationKey { animationTime = 0.5f }, new AnimationKey(), new AnimationKey() } } };
		EGUI_Image main = Element<EGUI_Image>("Main", gui.transform, 4, 3);
		EGUI_Image window = Element<EGUI_Image>("Window", gui.transform, 4, 3);
		EGUI_Image child = Element<EGUI_Image>("Child", window, 1, 1);
		window.gameObject.SetActive(false);
		window.elementSkin.hideState = new StateAppearance { color = Color.red, animationType = AnimationType.Disappear };
		gui.SetActive(true);

		// Showing the window with main as sender hands the sender down to the child as well.
		window.SetActivation(true, main.gameObject);
		Assert.True(child.gameObject.activeInHierarchy);
		Assert.Same(main.gameObject, child.senderObject);
		Host.Step(0.02f);
		window.SetActivation(false, null);
		// After 10 steps (0.2 s) the hide animation still runs, so the window stays active; 20
		// more bring the time to 0.6 s, past the 0.5 s key, and only then is it deactivated.
		Steps(10);
		Assert.True(window.gameObject.activeSelf);
		Steps(20);
		Assert.False(window.gameObject.activeSelf);
		Assert.Equal(Color.red, window.GetSpriteRenderer().color);
	}

	[Fact]
	public void StateAnimationPlaysWithDelayAndSpeedThenReturnsToInitialState()
	{
		// The element starts at scale (2, 2) and shrinks to its own scale of 1 over the key's 0.5
		// s.
		manager.animations = new[] { Animation(AnimationType.Scale_DownTo_Normal, 0.5f, new Vector2(2, 2)) };
		EGUI_Image image = Element<EGUI_Image>("Image", gui.transform, 1, 1);
		image.elementSkin.hoverState = new StateAppearance { animationType = AnimationType.Scale_DownTo_Normal, animationStartDelay = 0.1f, animationSpeedModifier = 2 };
		gui.SetActive(true);
		Host.Step(0.02f);

		image.OnMouseEnter();
		// The expected 1.1 s is the 0.1 s delay plus the 0.5 s key stretched by the modifier 2 to
		// 1 s.
		Assert.Equal(1.1f, image.elementSkin.hoverState.GetAnimationDuration(), 3);
		// After 5 steps (0.1 s) the delay has just run out, so the scale is still the first key's
		// (2, 2).
		Steps(5);
		Near(new Vector3(2, 2, 1), image.transform.localScale);
		// At 30 steps (0.6 s) the animation is 0.5 s into its 1 s key, half way from 2 to 1, so
		// 1.5.
		Steps(25);
		Near(new Vector3(1.5f, 1.5f, 1), image.transform.localScale);
		// At 56 steps (1.12 s) the 1.1 s are over and the normal scale of 1 is back.
		Steps(26);
		Assert.Equal(new Vector3(1, 1, 1), image.transform.localScale);
	}

	[Fact]
	public void AppearanceAskedDuringAnimationIsAppliedWhenItEnds()
	{
		// Two 0.2 s keys: scale 2 grows toward 3 in the first, 3 falls toward the normal 1 in the
		// second, so at 0.3 s the scale is 2 and the pulse lasts 0.4 s.
		manager.animations = new[] { new EGUI_Animation { type = AnimationType.Scale_Pulse, animationKeys = new[] { new AnimationKey { animationTime = 0.2f, scale = new Vector2(2, 2) }, new AnimationKey { animationTime = 0.2f, scale = new Vector2(3, 3) }, new AnimationKey() } } };
		EGUI_Image image = Element<EGUI_Image>("Image", gui.transform, 1, 1);
		image.elementSkin.hoverState = new StateAppearance { color = Color.red, animationType = AnimationType.Scale_Pulse };
		image.elementSkin.normalState = new StateAppearance { color = new Color(0, 0, 1, 1) };
		gui.SetActive(true);
		Host.Step(0.02f);

		// Each key takes its own time: half way through the middle key
		image.OnMouseEnter();
		Steps(15);
		Near(new Vector3(2, 2, 1), image.transform.localScale);
		// Leaving at 0.3 s asks for the normal blue while the pulse still runs.
		image.OnMouseExit();
		// At 0.36 s the pulse is not over, so the blue waits.
		Steps(3);
		Assert.NotEqual(new Color(0, 0, 1, 1), image.GetSpriteRenderer().color);
		// At 0.44 s the 0.4 s pulse has ended and the waiting appearance is applied.
		Steps(4);
		Assert.Equal(new Color(0, 0, 1, 1), image.GetSpriteRenderer().color);
	}

	[Fact]
	public void ManagersPresetGivesElementItsAnimation()
	{
		// The type attribute holds the AnimationType as its number, as the last test shows for
		// Scale_Pulse and 14; the first entry is the move the hover state asks for below.
		manager.animationsPreset = new TextAsset("<AnimationsCollectionXML><AnimationsXML>"
			+ "<AnimationXML type=\"2\"><animatePosition>true</animatePosition><animationKeys>"
			+ "<AnimationKeyXML><animationTime>0.5</animationTime><position_X>-0.5</position_X></AnimationKeyXML><AnimationKeyXML /></animationKeys></AnimationXML>"
			+ "<AnimationXML type=\"14\"><animationKeys><AnimationKeyXML /></animationKeys></AnimationXML>"
			+ "</AnimationsXML></AnimationsCollectionXML>");
		EGUI_Image image = Element<EGUI_Image>("Image", gui.transform, 1, 1);
		image.elementSkin.hoverState.animationType = AnimationType.Move_From_Left;
		gui.SetActive(true);
		Host.Step(0.02f);

		// The preset is loaded into the manager's list, one animation per entry.
		Assert.Equal(2, manager.animations.Length);
		image.OnMouseEnter();
		// The move starts at x = -4, which matches position_X -0.5 times the view's 8-unit width.
		Assert.Equal(-4, image.transform.localPosition.x, 3);
		Steps(12);
		// After 12 steps (0.24 s) the move is 0.48 of its 0.5 s, so x = -4 + 0.48 × 4 = -2.08.
		Assert.Equal(-2.08f, image.transform.localPosition.x, 3);
		Steps(14);
		// At 26 steps (0.52 s) the key time is over and the element is back at its own x of 0.
		Assert.Equal(0, image.transform.localPosition.x);
		// No warning about a missing animation may be logged for the preset's types.
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Warning: Animation"));
	}

	[Fact]
	public void PresetsSaveLoadAndConvert()
	{
		// Builds a preset from a looped pulse, writes it to a temporary file and reads it back
		// from the file, from its text and as an EGUI_Animation.
		AnimationContainerXML container = new AnimationContainerXML { Animations = new System.Collections.Generic.List<AnimationXML>() };
		EGUI_Animation pulse = Animation(AnimationType.Scale_Pulse, 0.5f, new Vector2(2, 3));
		pulse.looped = true;
		container.Animations.Add(container.EGUIAnimation_to_AnimationXML(pulse));
		string path = Path.GetTempFileName();
		container.Save(path);

		AnimationContainerXML loaded = AnimationContainerXML.Load(path);
		// Scale_Pulse is written as the number 14 in the type attribute.
		Assert.Contains("<AnimationXML type=\"14\">", File.ReadAllText(path));
		Assert.Equal(loaded.Animations[0].animationKeys[0].scale_Y, AnimationContainerXML.LoadFromText(File.ReadAllText(path)).Animations[0].animationKeys[0].scale_Y);
		EGUI_Animation back = loaded.AnimationXML_to_EGUIAnimation(loaded.Animations[0]);
		// The file is removed before the remaining asserts, so a failure among them leaves no
		// temporary file.
		File.Delete(path);
		Assert.Equal(AnimationType.Scale_Pulse, back.type);
		Assert.True(back.looped);
		Assert.Equal(2, back.animationKeys.Length);
		Assert.Equal(0.5f, back.animationKeys[0].animationTime);
		Assert.Equal(new Vector2(2, 3), back.animationKeys[0].scale);
		// The helper's plain second key comes back with a white colour.
		Assert.Equal(Color.white, back.animationKeys[1].color);
	}
}
