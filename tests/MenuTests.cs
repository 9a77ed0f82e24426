/*
 * Checks the menu scripts by adding them to bare objects, setting PlayerPrefs keys and sending
 * mouse messages, then reading back scene indices, Screen and QualitySettings state, text meshes,
 * colours and scales. Saved keys such as ResolutionX, Quality, UnlockedLevel, BestTimeSubmarine
 * and DOF are how these scripts pass choices between one another. Most checks follow a frame,
 * because the scripts act in their frame updates. A few checks come straight after a message,
 * which shows the effect happens in the mouse handler itself.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	[Fact]
	public void IntroLoadsItsSceneOnceItsTimeHasPassed()
	{
		// LoadsAfter receives the same 2 seconds and level 1 that were set on the intro.
		timedLoadLevel intro = Obj("Intro").AddComponent<timedLoadLevel>();
		intro.time = 2;
		intro.level = 1;
		Host.Frame(0.1f);
		LoadsAfter(2, 1);
	}

	[Fact]
	public void SavedVideoSettingsApplyOnAwake()
	{
		// First launch: nothing saved yet, so the display and quality stay as they are.
		Obj("FirstLaunch").AddComponent<loadSettings>();
		Host.Frame(0.02f);
		Assert.Equal(1024, Screen.currentResolution.width);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		// Once the resolution and quality are saved, a new loadSettings applies 800 x 600 and
		// level 1 on its first frame.
		PlayerPrefs.SetInt("ResolutionX", 800);
		PlayerPrefs.SetInt("ResolutionY", 600);
		PlayerPrefs.SetInt("Quality", 1);
		Obj("Settings").AddComponent<loadSettings>();
		Host.Frame(0.02f);
		Assert.Equal(800, Screen.currentResolution.width);
		Assert.Equal(600, Screen.currentResolution.height);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void PanelsChainsAndButtons()
	{
		GameObject panel = Obj("Options");
		GameObject slider = Obj("Slider", default(Vector3), panel.transform);
		panel.SetActiveRecursively(false);
		menuElement button = Obj("OptionsButton").AddComponent<menuElement>();
		// When b is true, a click on the button shows the panel and its Slider child.
		button.t = panel;
		button.b = true;
		GameObject links = Obj("Chain", new Vector3(0, 5, 0));
		chainMenu chain = links.AddComponent<chainMenu>();
		links.AddComponent<Rigidbody>();
		// The chain starts at y 5 and tracks the Options panel. Sign is kinematic and moving at x
		// 1, so the test can check that its velocity is cleared.
		chain.trackingObject = panel;
		chain.r = Obj("Sign").AddComponent<Rigidbody>();
		chain.r.isKinematic = true;
		chain.r.velocity = new Vector3(1, 0, 0);
		Host.Frame(0.02f);
		button.SendMessage("OnMouseDown");
		Assert.True(panel.active && slider.active);
		// Half a second after the panel opens, the chain is falling freely and is already below y
		// 4.
		Host.Run(0.5f);
		Assert.False(links.rigidbody.isKinematic);
		Assert.True(links.transform.position.y < 4);
		// About 1.2 seconds after opening, the chain is kinematic again and the sign has stopped.
		Host.Run(0.7f);
		Assert.True(links.rigidbody.isKinematic);
		Assert.Equal(Vector3.zero, chain.r.velocity);
		float dropped = links.transform.position.y;
		// When b is false, the same click hides the panel. Over the next second the chain rises at
		// least 0.1 above where it stopped, but no higher than its starting y of 5.
		button.b = false;
		button.SendMessage("OnMouseDown");
		Assert.False(panel.active || slider.active);
		Host.Run(1);
		Assert.InRange(links.transform.position.y, dropped + 0.1f, 5);

		Obj("Quit").AddComponent<exit>().SendMessage("OnMouseDown");
		Assert.True(Application.quit);
		// The back button is pressed while paused. After one frame time runs at scale 1 again and
		// level 1 is loaded.
		Time.timeScale = 0;
		Obj("Back").AddComponent<backToMenuButton>().SendMessage("OnMouseDown");
		Host.Frame(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void CameraTiltButtonsAndCogwheels()
	{
		menuCamera view = Obj("MenuCamera").AddComponent<menuCamera>();
		GameObject button = Obj("Button");
		button.transform.localScale = new Vector3(1, 2, 1);
		button.AddComponent<buttonFeedback>();
		GameObject wheels = Obj("Cogwheels");
		cogwheelRotate wheel = Obj("Cog", default(Vector3), wheels.transform).AddComponent<cogwheelRotate>();
		GameObject sign = Obj("Sign");
		sign.AddComponent<Rigidbody>().useGravity = false;
		sign.AddComponent<menuTabulka>().p = wheels.transform;
		GameObject cam = Obj("Main Camera", new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The mouse is at the top right corner of the screen. This tilts the menu camera to x
		// 357.5, which is -2.5 degrees, and to y 5.
		Input.mousePosition = new Vector3(Screen.width, Screen.height, 0);
		Host.Frame(0.02f);
		Assert.Equal(357.5f, view.transform.eulerAngles.x, 3);
		Assert.Equal(5f, view.transform.eulerAngles.y, 3);

		button.SendMessage("OnMouseOver");
		// Hovering multiplies the scale by 1.4, so (1, 2, 1) becomes (1.4, 2.8, 1.4). Leaving
		// restores the original scale.
		Assert.Equal(new Vector3(1.4f, 2.8f, 1.4f), button.transform.localScale);
		button.SendMessage("OnMouseExit");
		Assert.Equal(new Vector3(1, 2, 1), button.transform.localScale);

		// Entering the sign gives it a z velocity of 5.
		sign.SendMessage("OnMouseEnter");
		Assert.Equal(5f, sign.rigidbody.velocity.z, 3);
		sign.SendMessage("OnMouseOver");
		// A second of hover switches the cogwheel to fast and lifts faster above 9. A second after
		// leaving, faster falls below 2.
		Host.Run(1);
		Assert.True(wheel.fast && wheel.faster > 9);
		sign.SendMessage("OnMouseExit");
		Host.Run(1);
		Assert.True(!wheel.fast && wheel.faster < 2);
	}

	[Fact]
	public void LevelSelectOpensSpawnsLoadsAndShowsRecords()
	{
		// Times are stored in seconds: 75.5 shows as 01m:15s:500ms and 61 shows as 01m:01s:000ms.
		PlayerPrefs.SetInt("UnlockedLevel", 2);
		PlayerPrefs.SetFloat("BestTimeSubmarine", 75.5f);
		PlayerPrefs.SetFloat("BestScoreSubmarine", 1200);
		PlayerPrefs.SetFloat("BestTimeJetpack", 61);
		levelSelect select = Obj("LevelSelect").AddComponent<levelSelect>();
		// Index 0 is an empty entry. select.level goes back to 0 after the mouse leaves, so index
		// 0 stands for nothing selected; elements[0] is likewise left unused.
		select.levels = new[] { new Level(), new Level { name = "Submarine" }, new Level { name = "Robot" }, new Level { name = "Jetpack" } };
		select.nameText = Obj("Name").AddComponent<TextMesh>();
		select.timeText = Obj("Time").AddComponent<TextMesh>();
		select.scoreText = Obj("Score").AddComponent<TextMesh>();
		levelSelectElement[] elements = new levelSelectElement[4];
		for (int i = 1; i <= 3; i++)
		{
			elements[i] = Obj("Level" + i, new Vector3(i * 3, 0, 0)).AddComponent<levelSelectElement>();
			elements[i].level = i;
			elements[i].parent = select;
			elements[i].text = Obj("Lock" + i);
			elements[i].prefab = Obj("Model" + i).transform;
		}
		Host.Run(1);
		// With UnlockedLevel 2, levels 1 and 2 are open. Level 3 stays locked and keeps its lock
		// object, and the Lock2 object is removed.
		Assert.False(elements[2].locked);
		Assert.True(elements[3].locked && elements[3].text);
		Assert.Null(GameObject.Find("Lock2"));
		Transform model = GameObject.Find("Model2(Clone)").transform;
		// The spawned Model2 is turned to a yaw of 90 and bobs at a height of sin(Time.time) ×
		// 0.2.
		Assert.Equal(90f, model.eulerAngles.y, 3);
		Assert.Equal(Mathf.Sin(Time.time) * 0.2f, model.position.y, 4);

		elements[1].SendMessage("OnMouseOver");
		Host.Frame(0.02f);
		Assert.Equal("Submarine", select.nameText.text);
		Assert.Equal("Best Time: 01m:15s:500ms", select.timeText.text);
		Assert.Equal("Score: 1200", select.scoreText.text);
		elements[1].SendMessage("OnMouseExit");
		Assert.Equal(0, select.level);
		// Setting level directly, without any hover, changes the shown time on the next frame;
		// level 3 is Jetpack.
		select.level = 3;
		Host.Frame(0.02f);
		Assert.Equal("Best Time: 01m:01s:000ms", select.timeText.text);

		// Clicking the locked level loads nothing. Clicking level 1 loads scene 2, one more than
		// its level number.
		elements[3].SendMessage("OnMouseDown");
		Host.Frame(0.02f);
		Assert.Equal(0, Application.loadedLevel);
		elements[1].SendMessage("OnMouseDown");
		Host.Frame(0.02f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void StoryPanelsFollowTheUnlockedLevel()
	{
		story panels = Obj("Story").AddComponent<story>();
		panels.obj1 = Obj("Story1");
		panels.obj2 = Obj("Story2");
		panels.obj3 = Obj("Story3");
		// UnlockedLevel is not set at first, and obj1 alone is shown. Raising the key shows the
		// matching panel after a frame.
		Host.Frame(0.02f);
		Assert.True(panels.obj1.active && !panels.obj2.active && !panels.obj3.active);
		PlayerPrefs.SetInt("UnlockedLevel", 2);
		Host.Frame(0.02f);
		Assert.True(panels.obj2.active && !panels.obj3.active);
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		Host.Frame(0.02f);
		Assert.True(panels.obj3.active);
	}

	[Fact]
	public void ResolutionArrowsStepClampAndApply()
	{
		resolutionParent parent = Obj("Resolution").AddComponent<resolutionParent>();
		parent.text = Obj("Label").AddComponent<TextMesh>();
		resolutionChange left = Obj("Left").AddComponent<resolutionChange>();
		resolutionChange right = Obj("Right").AddComponent<resolutionChange>();
		left.b = -1;
		left.r = right.r = parent;
		left.gameObject.AddComponent<Renderer>();
		right.gameObject.AddComponent<Renderer>();
		Host.Frame(0.02f);
		// The label starts at 1024 x 768. One step right gives 1280 x 720.
		Assert.Equal("1024 x 768", parent.text.text);
		Assert.Equal(1f, left.renderer.material.color.a);
		right.SendMessage("OnMouseDown");
		Host.Frame(0.02f);
		Assert.Equal("1280 x 720", parent.text.text);
		// Six left clicks leave the list at 640 x 480, the low end, and the left arrow fades to
		// alpha 0 while the right arrow stays at 1. Six right clicks likewise reach 1920 x 1080
		// and fade the right arrow.
		for (int i = 0; i < 6; i++)
			left.SendMessage("OnMouseDown");
		Host.Frame(0.02f);
		Assert.Equal("640 x 480", parent.text.text);
		Assert.Equal(0f, left.renderer.material.color.a);
		Assert.Equal(1f, right.renderer.material.color.a);
		for (int i = 0; i < 6; i++)
			right.SendMessage("OnMouseDown");
		Host.Frame(0.02f);
		Assert.Equal("1920 x 1080", parent.text.text);
		Assert.Equal(0f, right.renderer.material.color.a);
		// The chosen size is saved, though the display switches only when the frame is finished.
		parent.SendMessage("OnMouseDown");
		// The values are read right after the click, with no frame in between.
		Assert.Equal(1920, PlayerPrefs.GetInt("ResolutionX"));
		Assert.Equal(1080, PlayerPrefs.GetInt("ResolutionY"));
		Host.Frame(0.02f);
		Assert.True(Screen.fullScreen);
		Assert.Equal(1080, Screen.currentResolution.height);
	}

	[Fact]
	public void QualityButtonsSetSaveAndShowTheCurrentLevel()
	{
		changeGraphics[] buttons = new changeGraphics[3];
		QualityLevel[] levels = { QualityLevel.Fastest, QualityLevel.Good, QualityLevel.Fantastic };
		for (int i = 0; i < 3; i++)
		{
			buttons[i] = Obj(levels[i].ToString()).AddComponent<changeGraphics>();
			buttons[i].gameObject.AddComponent<Renderer>();
			buttons[i].q = levels[i];
		}
		Host.Frame(0.02f);
		// Fantastic maps to quality level 5, and level 5 is applied and saved at once.
		buttons[2].SendMessage("OnMouseDown");
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Equal(5, PlayerPrefs.GetInt("Quality"));
		buttons[0].SendMessage("OnMouseOver");
		Host.Frame(0.02f);
		// After a frame, the chosen button is white and the others have red 0.9. The chosen button
		// and a hovered button are both scaled to 1.4; the rest stay at 1.
		Assert.Equal(Color.white, buttons[2].renderer.material.color);
		Assert.Equal(0.9f, buttons[1].renderer.material.color.r);
		Assert.Equal(Vector3.one * 1.4f, buttons[2].transform.localScale);
		Assert.Equal(Vector3.one * 1.4f, buttons[0].transform.localScale);
		Assert.Equal(Vector3.one, buttons[1].transform.localScale);
		buttons[0].SendMessage("OnMouseExit");
		Host.Frame(0.02f);
		Assert.Equal(Vector3.one, buttons[0].transform.localScale);
	}

	[Fact]
	public void DepthOfFieldToggleAndItsManagers()
	{
		depthOfField toggle = Obj("DOFButton").AddComponent<depthOfField>();
		toggle.text = Obj("DOFText").AddComponent<TextMesh>();
		GameObject panel = Obj("Options");
		depthOfFieldMan man = Obj("DOFMan").AddComponent<depthOfFieldMan>();
		man.dof = Obj("Camera").AddComponent<DepthOfFieldScatter>();
		man.c = panel;
		man.i = true;
		dof menuDof = Obj("MenuDOF").AddComponent<dof>();
		menuDof.ai = Obj("MenuCamera").AddComponent<DepthOfFieldScatter>();
		menuDof.c = panel;
		// The toggle writes its On text and DOF 1 in the click handler itself.
		Host.Frame(0.02f);
		toggle.SendMessage("OnMouseDown");
		Assert.Equal("Depth Of Field On", toggle.text.text);
		Assert.Equal(1, PlayerPrefs.GetInt("DOF"));
		Host.Frame(0.02f);
		// Both depth of field effects stay off while the Options panel is active. They come on in
		// the first frame after the panel is made inactive.
		Assert.False(man.dof.enabled || menuDof.ai.enabled);
		panel.active = false;
		Host.Frame(0.02f);
		Assert.True(man.dof.enabled && menuDof.ai.enabled);
		// A second click switches the text to Off, and man.dof is off after the next frame.
		toggle.SendMessage("OnMouseDown");
		Assert.Equal("Depth Of Field Off", toggle.text.text);
		Host.Frame(0.02f);
		Assert.False(man.dof.enabled);
	}
}
