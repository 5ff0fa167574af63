using UnityEngine;
using Xunit;

// The stand-in's state is static: one scene, one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a small scene through the stand-in, as the example does: elements under an inactive GUI root that holds the manager.
// The camera is pixel perfect on an 800x600 screen: screen point (400 + 100x, 300 + 100y) is world point (x, y).
public abstract class SceneTest
{
	protected readonly GameObject gui;

	protected readonly EGUI_Manager manager;

	protected SceneTest()
	{
		// Clears the static scene left by the previous test.
		Host.Clear();
		gui = new GameObject("GUI");
		// The root stays inactive so each test builds its tree before the manager and elements are
		// enabled.
		gui.SetActive(false);
		manager = gui.AddComponent<EGUI_Manager>();
		manager.makePixelPerfect = true;
	}

	protected static T Element<T>(string name, Component parent, float width, float height) where T : EGUI_Element
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		T element = go.AddComponent<T>();
		// The sprite's size in world units is the element's width and height.
		element.GetComponent<SpriteRenderer>().sprite = new Sprite(width, height);
		return element;
	}

	protected static EGUI_ElementSkin Skin(ElementType type)
	{
		// Every state is set, so a test changes only the fields it needs.
		return new EGUI_ElementSkin { type = type, awakeState = new StateAppearance(), hideState = new StateAppearance(), normalState = new StateAppearance(), pressedState = new StateAppearance(), hoverState = new StateAppearance(), lockedState = new StateAppearance() };
	}

	// An animation from the first key to the element's own state
	protected static EGUI_Animation Animation(AnimationType type, float seconds, Vector2 scale)
	{
		return new EGUI_Animation { type = type, animationKeys = new[] { new AnimationKey { animationTime = seconds, scale = scale }, new AnimationKey() } };
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		// A tolerance of 0.001 units absorbs float error from alignment and rotation.
		Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", got " + actual);
	}

	/// <summary>
	/// Each step is 0.02 seconds, so 20 steps make 0.4 seconds.
	/// </summary>
	protected static void Steps(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Step(0.02f);
		}
	}
}
