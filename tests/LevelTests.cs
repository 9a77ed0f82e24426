/*
 * Builds small scenes in code and drives them through Host frames, Input keys and axes, and
 * SendMessage calls, then checks what the level scripts did to bodies, transforms, PlayerPrefs,
 * GUI labels and the console log. Each test creates its own objects through the Scene helpers Obj
 * and Box. Level sets up the finished submarine run that two tests share. In the first two tests
 * the plane and console steps depend on their order, because later input builds on the state left
 * by earlier frames.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
	/// <summary>
	/// Builds a craft with gravity off and maxRot 2, with a Fire child at its origin. Full
	/// Horizontal input is later expected to hold its z spin at exactly -2, which is maxRot with a
	/// negative sign.
	/// </summary>
	static PlaneController Craft()
	{
		GameObject craft = Obj("Craft");
		craft.AddComponent<Rigidbody>().useGravity = false;
		PlaneController plane = craft.AddComponent<PlaneController>();
		plane.maxRot = 2;
		plane.fire = Obj("Fire", Vector3.zero, craft.transform).transform;
		return plane;
	}

	[Fact]
	public void CraftThrustsTwistsAndBounces()
	{
		PlaneController plane = Craft();
		Rigidbody body = plane.rigidbody;
		// Space held for one second with gravity off should bring vertical speed to between 9.7
		// and 10. A fireSize of 0.5 goes with a flame scale y between 0.8 and 1.14.
		Input.SetKey(KeyCode.Space, true);
		Host.Run(1);
		Assert.InRange(body.velocity.y, 9.7f, 10);
		Assert.Equal(0.5f, plane.fireSize);
		Assert.InRange(plane.fire.localScale.y, 0.8f, 1.14f);
		Input.SetKey(KeyCode.Space, false);
		Input.SetAxis("Horizontal", 1);
		Host.Run(2);
		// With Space released and Horizontal at 1, the spin after two seconds is compared to three
		// decimals against -maxRot.
		Assert.Equal(-2f, body.angularVelocity.z, 3);
		// The contact point is one unit below the craft. The bounce replaces the velocity with
		// straight up at 10 and clears all spin.
		plane.SendMessage("OnCollisionEnter", new Collision(Box("Rock", Vector3.zero, Vector3.one), plane.transform.position - Vector3.up));
		Assert.Equal(new Vector3(0, 10, 0), body.velocity);
		Assert.Equal(Vector3.zero, body.angularVelocity);
	}

	[Fact]
	public void ConsoleLogsDefaultsAndTunesTheCraftAndTheRobot()
	{
		PlaneController plane = Craft();
		Rigidbody body = plane.rigidbody;
		// One frame lets the console print its default values. Index 0 holds the speed and index 5
		// holds the maximum angular velocity.
		Host.Frame(0.02f);
		Assert.Equal("Default speed = 10", DebugConsole.lines[0]);
		Assert.Equal("Default max angular velocity = 7", DebugConsole.lines[5]);
		// Each command goes through DebugConsole.Run. The four body values are then compared as
		// one array, in the same order as the setMass to setMaxAngularVelocity commands.
		foreach (string line in new[] { "setSpeed 20", "setTurnSpeed 4", "setMass 2", "setDrag 0.5", "setAngularDrag 1", "setMaxAngularVelocity 3" })
			DebugConsole.Run(line);
		Assert.Equal(20f, plane.speed);
		Assert.Equal(4f, plane.turnSpeed);
		Assert.Equal(new[] { 2f, 0.5f, 1f, 3f }, new[] { body.mass, body.drag, body.angularDrag, body.maxAngularVelocity });
		// For an unknown command only its first word, "fly", appears in the last log line, and the
		// plane keeps the speed it was given earlier.
		DebugConsole.Run("fly 3");
		Assert.Equal("Unknown command: fly", DebugConsole.lines[DebugConsole.lines.Count - 1]);
		Assert.Equal(20f, plane.speed);

		// The robot is added after the console has already run. setSpeed 3, sent after the robot's
		// first frame, is expected to give it an x velocity of exactly 3 within 0.04 seconds.
		GameObject g = Obj("_Character");
		g.AddComponent<Rigidbody>().useGravity = false;
		MainCharacterController robot = g.AddComponent<MainCharacterController>();
		robot.rendererTransform = Obj("Model", Vector3.zero, g.transform).transform;
		Host.Frame(0.02f);
		DebugConsole.Run("setSpeed 3");
		Input.SetAxis("Horizontal", 1);
		Host.Run(0.04f);
		Assert.Equal(3f, g.rigidbody.velocity.x);
	}

	// The submarine level with its timer, score table and paused-menu camera.
	static timer Level()
	{
		Submarine sub = SubmarineTests.Sub();
		// The level index is 2, and the first finish test expects UnlockedLevel to become 2.
		Application.loadedLevel = 2;
		timer clock = sub.gameObject.AddComponent<timer>();
		clock.table = Obj("Table");
		clock.timeTable = Obj("TimeTable", Vector3.zero, clock.table.transform).AddComponent<TextMesh>();
		clock.healthTable = Obj("HealthTable", Vector3.zero, clock.table.transform).AddComponent<TextMesh>();
		clock.scoreTable = Obj("ScoreTable", Vector3.zero, clock.table.transform).AddComponent<TextMesh>();
		// The score table starts hidden so that the tests can check that the finish shows it
		// again.
		clock.table.SetActiveRecursively(false);
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<backToMenu>().table = Obj("Pause").transform;
		// Running five seconds before the Finish trigger puts the recorded time just under 5
		// seconds.
		Host.Run(5);
		clock.SendMessage("OnTriggerEnter", Box("Finish", Vector3.zero, Vector3.one, "Finish"));
		return clock;
	}

	[Fact]
	public void TimerFinishSavesRecordsAndTalliesTheSameScore()
	{
		timer clock = Level();
		// StartsWith "04s:9" accepts any time from 4.900 to 4.999 seconds. With no earlier record,
		// Best shows the same time.
		Assert.Contains(GUI.labels, l => l.StartsWith("Time :00m:04s:9"));
		Assert.Contains(GUI.labels, l => l.StartsWith("Best :00m:04s:9"));
		Assert.Equal(0, Time.timeScale);
		Assert.Null(Camera.main.GetComponent<backToMenu>());
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.InRange(PlayerPrefs.GetFloat("BestTimeSubmarine"), 4.9f, 5);
		Assert.Equal(1090f, PlayerPrefs.GetFloat("BestScoreSubmarine"));
		Assert.True(clock.table.active && clock.scoreTable.gameObject.active);
		// Time.timeScale is 0 after the finish. The three table texts are read after three more
		// seconds; the time text shows zero and the score text shows the same 1090 that was saved.
		Host.Run(3);
		Assert.Equal("Time :00m:00s:000ms", clock.timeTable.text);
		Assert.Equal("Health: 0", clock.healthTable.text);
		Assert.Equal("Score: 1090", clock.scoreTable.text);
	}

	[Fact]
	public void FinishKeepsBetterRecordsAndAHigherUnlock()
	{
		// Each stored value is better than the run's result: a higher unlock, a shorter time (3
		// against about 4.9) and a higher score (2000 against 1090).
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		PlayerPrefs.SetFloat("BestTimeSubmarine", 3);
		PlayerPrefs.SetFloat("BestScoreSubmarine", 2000);
		Level();
		// A stored 3 seconds formats as 00m:03s:000ms.
		Assert.Contains("Best :00m:03s:000ms", GUI.labels);
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("BestTimeSubmarine"));
		Assert.Equal(2000f, PlayerPrefs.GetFloat("BestScoreSubmarine"));
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		GameObject table = Obj("Pause");
		GameObject button = Obj("BackButton", Vector3.zero, table.transform);
		table.SetActiveRecursively(false);
		Obj("Main Camera").AddComponent<backToMenu>().table = table.transform;
		// Pressing Escape once pauses the game and shows the Pause table together with its child.
		Input.SetKey(KeyCode.Escape, true);
		Host.Frame(0.02f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(table.active && button.active);
		// Escape is let up for one frame, so the second press counts as a new press and resumes
		// the game.
		Input.SetKey(KeyCode.Escape, false);
		Host.Frame(0.02f);
		Input.SetKey(KeyCode.Escape, true);
		Host.Frame(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(table.active || button.active);
	}

	[Fact]
	public void DecorTurnsMovesColoursAndHinges()
	{
		LookAtCamera sign = Obj("Sign").AddComponent<LookAtCamera>();
		// The camera is at (10, 5, 10), so it is expected at a yaw of atan2(10, 10) = 45 degrees.
		// The pitch stays 0 even though the camera sits 5 units higher.
		sign.cameraToLookAt = Obj("Camera", new Vector3(10, 5, 10)).AddComponent<Camera>();
		cookieMove cookie = Obj("Cookie").AddComponent<cookieMove>();
		cookie.speed = 2;
		cookie.dir = Vector3.right;
		Color[] colors = { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
		GameObject box = Obj("Container");
		box.AddComponent<Renderer>().material.color = new Color(0, 0, 0);
		box.AddComponent<container>().Colors = colors;
		GameObject link = Obj("Link");
		Rigidbody next = Obj("Next", Vector3.zero, link.transform).AddComponent<Rigidbody>();
		link.AddComponent<chain>();
		Host.Run(1);
		Assert.Equal(45f, sign.transform.eulerAngles.y, 3);
		Assert.Equal(0f, Mathf.DeltaAngle(sign.transform.eulerAngles.x, 0), 3);
		// A speed of 2 along Vector3.right for one second puts the cookie at x 2.
		Assert.Equal(2f, cookie.transform.position.x, 3);
		Assert.Contains(box.renderer.material.color, colors);
		// The chain script hinges the Link object to the Rigidbody on its child.
		Assert.Same(next, link.hingeJoint.connectedBody);
	}

	[Fact]
	public void EditorButtonsBuildAChainAndJitterChildren()
	{
		GameObject anchor = Obj("Anchor");
		anchor.AddComponent<HingeJoint>();
		createChain builder = anchor.AddComponent<createChain>();
		GameObject link = Obj("Link");
		link.AddComponent<HingeJoint>();
		builder.prefab = link.transform;
		builder.target = Obj("Lamp").AddComponent<Rigidbody>().transform;
		builder.length = 3;
		// The GUI click is queued before the frame, so that frame's editor button builds the
		// chain.
		Host.ClickGUI(50, 50);
		Host.Frame(0.02f);
		Transform last = anchor.transform;
		// The test walks three links. Each Link clone hangs from the previous transform and is
		// hinged to it.
		for (int i = 0; i < 3; i++)
		{
			Transform next = last.hingeJoint.connectedBody.transform;
			Assert.Equal("Link(Clone)", next.name);
			Assert.Same(last, next.parent);
			last = next;
		}
		// The last link is hinged to the target Lamp body, and the Lamp is reparented under that
		// link.
		Assert.Same(builder.target.rigidbody, last.hingeJoint.connectedBody);
		Assert.Same(last, builder.target.parent);

		GameObject signs = Obj("Signs");
		Transform child = Obj("Sign", Vector3.zero, signs.transform).transform;
		signs.AddComponent<randomPos>();
		// One frame runs before the click, so the randomPos button is drawn by the time the click
		// lands.
		Host.Frame(0.02f);
		Host.ClickGUI(50, 50);
		Host.Frame(0.02f);
		// The child's z is moved to a nonzero value within ±0.25, and the child is also rotated.
		Assert.InRange(child.position.z, -0.25f, 0.25f);
		Assert.NotEqual(0f, child.position.z);
		Assert.NotEqual(Quaternion.identity, child.rotation);
	}
}
