/*
 * Drives five utility components through simulated frames on the scene that SceneTest sets up: a
 * prefab creator, a toggle shown by key or click that can pause, an aspect keeper that runs in
 * edit mode, a following camera and a timed destructor. Each test configures its objects while
 * they are inactive or before stepping. It then advances time through Host and checks transforms,
 * activity, time scale or logged messages.
 */
using UnityEngine;
using Xunit;

public class UtilityTests : SceneTest
{
	[Fact]
	public void CreatorMakesPrefabsInstancesUnderItselfByCaptionAndId()
	{
		GameObject badge = Host.Prefab("Badge");
		EGUI_Image icon = Element<EGUI_Image>("Icon", badge.transform, 1, 1);
		GameObject menu = new GameObject("Menu") { layer = 5 };
		menu.transform.parent = gui.transform;
		menu.transform.localEulerAngles = new Vector3(0, 0, 90);
		menu.transform.localScale = new Vector3(2, 2, 1);
		ElementsCreator creator = menu.AddComponent<ElementsCreator>();
		creator.positionOffset = new Vector3(1, 2, 0);
		// The second entry has a caption but no prefab, so creating it by ID 1 only logs an error
		// that names the Menu object.
		creator.elementsPrefabs = new[] { new ElementPrefab { caption = "Badge", prefab = badge }, new ElementPrefab { caption = "Lost" } };
		gui.SetActive(true);

		creator.CreateElementByName("Badge");
		creator.CreateElementByID(0);
		Assert.Equal(2, menu.transform.childCount);
		// Index 1 is the instance made by ID 0, which resolves to the same Badge entry as the
		// lookup by name.
		Transform created = menu.transform.GetChild(1);
		Assert.Equal("Badge(Clone)", created.name);
		Assert.Equal(new Vector3(1, 2, 0), created.localPosition);
		// Upright in its parent, which is turned a quarter and doubled, and at the prefab's own size
		Near(new Vector3(0, 1, 0), created.rotation * new Vector3(1, 0, 0));
		// A local scale of 0.5 undoes the parent's scale of 2, leaving a world scale of 1 in x and
		// y.
		Near(new Vector3(0.5f, 0.5f, 1), created.localScale);
		Assert.Equal(5, created.gameObject.layer);
		Assert.Same(manager, created.GetChild(0).GetComponent<EGUI_Image>().GetGUIManager());
		// Only the instance is bound to the manager; the image on the source prefab stays unbound.
		Assert.Null(icon.GetGUIManager());
		creator.CreateElementByID(1);
		Assert.Contains("Error: Prefab not specified. Please check elementsPrefabs list in Menu", Debug.messages);
	}

	[Fact]
	public void ShowByKeyOrTriggerClickTogglesControlledObjectAndPause()
	{
		gui.tag = "MainCamera";
		GameObject menu = new GameObject("Menu");
		menu.SetActive(false);
		GameObject trigger = new GameObject("Trigger");
		trigger.transform.localPosition = new Vector3(2, 1, 5);
		trigger.AddComponent<BoxCollider>();
		ShowBy showBy = gui.AddComponent<ShowBy>();
		showBy.controlledObject = menu;
		showBy.triggerObject = trigger;
		showBy.pauseIfShown = true;
		gui.SetActive(true);

		// Releasing Escape shows the menu and, with pauseIfShown, sets the time scale to 0.
		Input.keyUp = KeyCode.Escape;
		Host.Step(0.02f);
		Assert.True(menu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Input.mousePosition = new Vector3(450, 300, 0);
		Input.mouseButtonDown = 0;
		Host.Step(0.02f);
		Assert.True(menu.activeSelf);
		// The first click leaves the menu shown; this second one hides it and restores a time
		// scale of 1.
		Input.mousePosition = new Vector3(600, 400, 0);
		Input.mouseButtonDown = 0;
		Host.Step(0.02f);
		Assert.False(menu.activeSelf);
		Assert.Equal(1, Time.timeScale);

		showBy.controlledObject = null;
		Input.keyUp = KeyCode.Escape;
		Host.Step(0.02f);
		Assert.Contains("Log: Nothing to show. Please check controlledObject property in GUI", Debug.messages);
	}

	[Fact]
	public void AspectRatioIsKeptOutsidePlayMode()
	{
		Application.isPlaying = false;
		GameObject panel = new GameObject("Panel");
		panel.AddComponent<AspectRatioKeeper>();
		panel.transform.localScale = new Vector3(2, 1, 1);
		Host.Step(0.02f);
		// Only the y scale changes: it is set to match x, so (2,1,1) becomes (2,2,1) and (1,2,1)
		// becomes (1,1,1).
		Assert.Equal(new Vector3(2, 2, 1), panel.transform.localScale);
		panel.transform.localScale = new Vector3(1, 2, 1);
		Host.Step(0.02f);
		Assert.Equal(new Vector3(1, 1, 1), panel.transform.localScale);
	}

	[Fact]
	public void SmoothFollowKeepsDistanceDampsHeightAndLooksAtTarget()
	{
		GameObject target = new GameObject("Target");
		target.transform.localPosition = new Vector3(1, 0, 0);
		GameObject camera = new GameObject("Camera");
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		follow.setTarget(target.transform);
		Host.Step(0.1f);

		Near(new Vector3(1, 1, -10), camera.transform.position);
		// The camera sits 1 above and 10 behind the target, so it pitches down by atan(1/10),
		// about 5.71 degrees.
		Assert.Equal(5.71f, camera.transform.eulerAngles.x, 2);
		Steps(500);
		Near(new Vector3(1, 5, -10), camera.transform.position);
		// After damping, the height reaches 5 while the distance stays 10, giving atan(5/10),
		// about 26.57 degrees.
		Assert.Equal(26.57f, camera.transform.eulerAngles.x, 2);
	}

	[Fact]
	public void TimedDestructorDestroysObjectAfterTimeOutDetachingChildren()
	{
		GameObject shot = new GameObject("Shot");
		// The object is kept inactive so that timeOut and detachChildren are set before the
		// component wakes.
		shot.SetActive(false);
		GameObject smoke = new GameObject("Smoke");
		smoke.transform.parent = shot.transform;
		TimedObjectDestructor destructor = shot.AddComponent<TimedObjectDestructor>();
		destructor.timeOut = 0.5f;
		destructor.detachChildren = true;
		shot.SetActive(true);

		Steps(20);
		Assert.True(shot);
		Steps(10);
		// The 0.5 timeout runs out between step 20 and step 30; the child was detached first, so
		// it survives without a parent.
		Assert.False(shot);
		Assert.True(smoke);
		Assert.Null(smoke.transform.parent);
	}
}
