/*
 * Checks the manager's camera and audio set-up on enabling, and its lookups of skins and
 * animations by type and by index, including the warning and null result for an index out of
 * range.
 */
using UnityEngine;
using Xunit;

public class ManagerTests : SceneTest
{
	[Fact]
	public void EnablingSetsUpCameraAndAudioAndSkinsAreFoundAndReplaced()
	{
		// The camera is expected to draw only the GUI's layer, 1 << 5.
		gui.layer = 5;
		manager.elementSkins = new[] { Skin(ElementType.Button), Skin(ElementType.Label) };
		manager.animations = new[] { Animation(AnimationType.Appear, 1, Vector2.zero), Animation(AnimationType.Disappear, 1, Vector2.zero) };
		gui.SetActive(true);

		Assert.Same(gui.GetComponent<Camera>(), manager.guiCamera);
		Assert.True(manager.guiCamera.orthographic);
		Assert.Equal(CameraClearFlags.Depth, manager.guiCamera.clearFlags);
		Assert.Equal(1 << 5, manager.guiCamera.cullingMask);
		// Pixel perfect: half of the 600-pixel screen at 100 pixels per unit gives size 3.
		Assert.Equal(3, manager.guiCamera.orthographicSize);
		Assert.False(manager.audioSource.playOnAwake);

		Assert.Same(manager.elementSkins[1], manager.GetElementSkinByType(ElementType.Label));
		EGUI_ElementSkin label = Skin(ElementType.Label);
		// Setting by type replaces the entry of that type in place, index 1 here.
		manager.SetElementSkinByType(ElementType.Label, label);
		Assert.Same(label, manager.GetElementSkinByID(1));
		manager.SetElementSkinByID(0, label);
		Assert.Same(label, manager.elementSkins[0]);
		Assert.Null(manager.GetElementSkinByType(ElementType.Window));

		Assert.Same(manager.animations[1], manager.GetAnimationByType(AnimationType.Disappear));
		EGUI_Animation appear = Animation(AnimationType.Appear, 2, Vector2.zero);
		manager.SetAnimationByType(AnimationType.Appear, appear);
		Assert.Same(appear, manager.GetAnimationByID(0));
		manager.SetAnimationByID(1, appear);
		Assert.Same(appear, manager.animations[1]);
	}

	[Fact]
	public void MainCameraClearsSolidAndWrongIdsWarnAndGiveNull()
	{
		// A GUI that is also the main camera clears to a solid colour instead of depth only.
		gui.tag = "MainCamera";
		gui.SetActive(true);

		Assert.Equal(CameraClearFlags.SolidColor, manager.guiCamera.clearFlags);
		// With no skins or animations every index is out of range: each of the three calls logs a
		// warning, the two getters return null and the setter adds nothing.
		Assert.Null(manager.GetElementSkinByID(0));
		Assert.Null(manager.GetAnimationByID(3));
		manager.SetElementSkinByID(2, Skin(ElementType.Button));
		Assert.Empty(manager.elementSkins);
		Assert.Equal(3, Debug.messages.FindAll(m => m.StartsWith("Warning: You are tried to get")).Count);
	}
}
