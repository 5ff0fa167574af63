/*
 * Checks what an element does once the GUI is enabled: it takes a copy of the manager's skin,
 * aligns inside its parent or the camera's view, shows each state's look and sound, and drags
 * inside or outside its parent. With the pixel-perfect camera of SceneTest, the view is 8 by 6
 * units centred on 0, and screen point (400 + 100x, 300 + 100y) is world (x, y).
 */
using UnityEngine;
using Xunit;

public class ElementTests : SceneTest
{
	[Fact]
	public void ElementTakesManagersSkinAlignsInParentAndShowsStates()
	{
		// The manager's skin for images: hover changes sprite, colour, rotation and scale, and
		// pressed plays a sound.
		EGUI_ElementSkin skin = Skin(ElementType.Image);
		Sprite hover = new Sprite(1, 1);
		AudioClip click = new AudioClip();
		skin.hoverState = new StateAppearance { sprite = hover, color = Color.red, rotation = 30, scale = new Vector2(2, 3) };
		skin.pressedState = new StateAppearance { color = new Color(0, 1, 0, 1), sound = click };
		skin.lockedState = new StateAppearance { color = new Color(0, 0, 1, 1) };
		manager.elementSkins = new[] { skin };
		EGUI_Image panel = Element<EGUI_Image>("Panel", gui.transform, 4, 2);
		EGUI_Image image = Element<EGUI_Image>("Image", panel, 1, 1);
		image.elementSkin.type = ElementType.Image;
		image.keepAspect = true;
		image.horizontalAlignment = HorizontalAlignment.Right;
		image.verticalAlignment = VerticalAlignment.Top;
		gui.SetActive(true);
		Host.Step(0.02f);

		Assert.Same(manager, image.GetGUIManager());
		// Right and top in the 4 by 2 panel put the image's centre on the panel's corner (2, 1).
		Near(new Vector3(2, 1, 0), image.transform.localPosition);
		// keepAspect sizes the collider to the sprite's 1 by 1 bounds.
		Assert.Equal(new Vector2(1, 1), image.GetComponent<BoxCollider2D>().size);
		// Prepare gives the element its own copy of the manager's skin.
		Assert.NotSame(skin, image.elementSkin);

		image.OnMouseEnter();
		Assert.True(image.isFocused());
		Assert.Same(hover, image.GetSpriteRenderer().sprite);
		Assert.Equal(Color.red, image.GetSpriteRenderer().color);
		Assert.Equal(30, image.transform.localEulerAngles.z);
		Assert.Equal(new Vector3(2, 3, 1), image.transform.localScale);
		image.OnMouseDown();
		Assert.Equal(new Color(0, 1, 0, 1), image.GetSpriteRenderer().color);
		// The pressed sound plays through the manager's audio source.
		Assert.Same(click, manager.audioSource.clip);
		Assert.True(manager.audioSource.isPlaying);
		image.OnMouseExit();
		Assert.Equal(Color.white, image.GetSpriteRenderer().color);
		Assert.Equal(new Vector3(1, 1, 1), image.transform.localScale);

		// After locking and one frame, pressing shows the locked blue instead of the pressed
		// green.
		image.Lock(true);
		Host.Step(0.02f);
		image.OnMouseDown();
		Assert.Equal(new Color(0, 0, 1, 1), image.GetSpriteRenderer().color);

		// ResetPosition goes back to the position stored at the end of Prepare, not the aligned
		// (2, 1).
		image.ResetPosition();
		Near(Vector3.zero, image.transform.localPosition);
	}

	[Fact]
	public void AlignmentValuesPlaceElementInCameraViewport()
	{
		EGUI_Image image = Element<EGUI_Image>("Image", gui.transform, 1, 1);
		image.horizontalAlignment = HorizontalAlignment.Left;
		image.verticalAlignment = VerticalAlignment.Bottom;
		gui.SetActive(true);

		// The GUI root has no renderer, so alignment uses the 8 by 6 view: left bottom is (-4,
		// -3).
		Near(new Vector3(-4, -3, 0), image.transform.localPosition);
		image.horizontalAlignment = HorizontalAlignment.Center;
		image.verticalAlignment = VerticalAlignment.Middle;
		image.Align();
		Near(Vector3.zero, image.transform.localPosition);
		image.horizontalAlignment = HorizontalAlignment.Custom;
		// Custom x 0.25 is a quarter of the way across: -4 + 0.25 × 8 = -2.
		image.alignment.x = 0.25f;
		image.verticalAlignment = VerticalAlignment.Top;
		image.Align();
		Near(new Vector3(-2, 3, 0), image.transform.localPosition);
		// With None on both axes, alignment is stored as (-1, -1) and the position is left as it
		// is.
		image.horizontalAlignment = HorizontalAlignment.None;
		image.verticalAlignment = VerticalAlignment.None;
		image.transform.localPosition = new Vector3(1, 1, 0);
		image.Align();
		Assert.Equal(new Vector2(-1, -1), image.alignment);
		Near(new Vector3(1, 1, 0), image.transform.localPosition);

		// Under a sprite that is no element, and at the scene's root
		GameObject plate = new GameObject("Plate");
		// A parent sprite that is not an element still gives bounds: right in 4 units is x = 2.
		plate.SetActive(false);
		plate.AddComponent<SpriteRenderer>().sprite = new Sprite(4, 2);
		EGUI_Image corner = Element<EGUI_Image>("Corner", plate.transform, 1, 1);
		corner.horizontalAlignment = HorizontalAlignment.Right;
		plate.SetActive(true);
		Near(new Vector3(2, 0, 0), corner.transform.localPosition);
		manager.animations = new[] { Animation(AnimationType.Scale_Pulse, 0.5f, new Vector2(2, 2)) };
		// At the scene's root the element aligns to the view: top is y = 3.
		GameObject free = new GameObject("Top");
		free.SetActive(false);
		EGUI_Image top = free.AddComponent<EGUI_Image>();
		top.verticalAlignment = VerticalAlignment.Top;
		top.elementSkin.hoverState.animationType = AnimationType.Scale_Pulse;
		top.draggable = true;
		free.SetActive(true);
		Near(new Vector3(0, 3, 0), top.transform.localPosition);
		// While its hover pulse plays, dragging to screen (500, 300) still moves it to world (1,
		// 0).
		top.OnMouseEnter();
		Host.Drag(free, new Vector3(500, 300, 0));
		Near(new Vector3(1, 0, 0), top.transform.localPosition);
	}

	[Fact]
	public void DragStaysInParentBoundsUnlessOutsideIsAllowedAndFollowsAlignment()
	{
		EGUI_Image panel = Element<EGUI_Image>("Panel", gui.transform, 4, 2);
		EGUI_Image image = Element<EGUI_Image>("Image", panel, 1, 1);
		image.draggable = true;
		gui.SetActive(true);

		// Screen (450, 350) is world (0.5, 0.5), inside the 4 by 2 panel, so the image goes there
		// and is no longer in drag after release.
		Host.Drag(image.gameObject, new Vector3(450, 350, 0));
		Near(new Vector3(0.5f, 0.5f, 0), image.transform.localPosition);
		Assert.False(image.inDrag());
		// World (3, 0) is outside the panel, so the move is refused and the image stays where it
		// was.
		Host.Drag(image.gameObject, new Vector3(700, 300, 0));
		Near(new Vector3(0.5f, 0.5f, 0), image.transform.localPosition);
		image.dragOutside = true;
		// dragOutside lets the image reach world (3, 0.2).
		Host.Drag(image.gameObject, new Vector3(700, 320, 0));
		Near(new Vector3(3, 0.2f, 0), image.transform.localPosition);
		// With alignedDrag and right alignment only y follows the mouse: x stays 3 while y goes to
		// -0.5.
		image.horizontalAlignment = HorizontalAlignment.Right;
		image.alignedDrag = true;
		Host.Drag(image.gameObject, new Vector3(400, 250, 0));
		Near(new Vector3(3, -0.5f, 0), image.transform.localPosition);
		// A locked element does not move when dragged.
		image.Lock(true);
		Host.Drag(image.gameObject, new Vector3(400, 300, 0));
		Near(new Vector3(3, -0.5f, 0), image.transform.localPosition);
	}
}
