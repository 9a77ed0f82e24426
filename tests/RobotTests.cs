/*
 * Tests the platformer robot, the enemy that shoots at it, the follow camera and the end-of-level
 * triggers, all in one layer that has no floor contact. The Robot helper builds the character with
 * the settings the level gives it. OnFloor runs frames and pins the robot to y 0, which stands in
 * for standing on ground. Wall hits are detected only through the mask built from the Walls layer.
 * A test's later steps depend on the body state left by the frames before them.
 */
using UnityEngine;
using Xunit;

public class RobotTests : Scene
{
	/// <summary>
	/// This is the layer number; the masks use 1 &lt;&lt; 8 = 256, so only boxes placed on layer 8
	/// block movement or sight.
	/// </summary>
	const int Walls = 8;

	// _Character as scene 3 holds it: its own gravity and drag, its model and the parts that come off.
	static MainCharacterController Robot()
	{
		GameObject g = Obj("_Character");
		g.tag = "Player";
		g.AddComponent<Rigidbody>().useGravity = false;
		MainCharacterController robot = g.AddComponent<MainCharacterController>();
		robot.gravity = 20;
		robot.drag = new Vector3(5, 0, 0);
		// The three part names are added under the model so that the death test can find them
		// after they come off.
		robot.mask = 1 << Walls;
		robot.rendererTransform = Obj("VONN901_14", Vector3.zero, g.transform).transform;
		foreach (string part in new[] { "Plane", "Sphere_002", "Sphere" })
			Obj(part, Vector3.zero, robot.rendererTransform);
		robot.explosion = Obj("Explosion").transform;
		return robot;
	}

	// Frames in which the robot stands on the floor at y 0: the stand-in has no contact solver.
	static void OnFloor(Rigidbody body, float seconds)
	{
		// Starting at 0.01 and looping while t < seconds gives exactly seconds / 0.02 frames, with
		// no drift from float rounding: 0.5 gives 25 frames, 0.1 gives 5 and 0.02 gives 1.
		for (float t = 0.01f; t < seconds; t += 0.02f)
		{
			Host.Frame(0.02f);
			// Whenever the robot sinks below 0, it is put back at y 0 (z is also set to 0) and its
			// downward speed is dropped.
			if (body.transform.position.y < 0)
			{
				body.transform.position = new Vector3(body.transform.position.x, 0, 0);
				body.velocity = new Vector3(body.velocity.x, 0, 0);
			}
		}
	}

	[Fact]
	public void WalkWallsJumpAndTheModel()
	{
		MainCharacterController robot = Robot();
		Rigidbody body = robot.rigidbody;
		Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 1));
		Input.SetAxis("Horizontal", 1);
		OnFloor(body, 0.5f);
		Assert.True(robot.grounded);
		// Half a second of walking under drag 5 leaves the x speed between 1 and 13.5. The model
		// is turned to (20, 90, 0) and bobs at 0.8 + sin(2t) / 20.
		Assert.InRange(body.velocity.x, 1, 13.5f);
		Transform model = robot.rendererTransform;
		Assert.Equal(new Vector3(20, 90, 0), model.localEulerAngles);
		Assert.Equal(0.8f + Mathf.Sin(Time.time * 2) / 20, model.localPosition.y, 4);

		foreach (float side in new[] { 1f, -1f })
		{
			Input.SetAxis("Horizontal", 0);
			Host.Frame(0.02f);
			body.velocity = Vector3.zero;
			// The wall's centre is 0.75 from the robot and the wall is 0.5 wide, so its near face
			// is 0.5 away on the side being walked toward. Movement into it is expected to stop
			// completely in both directions.
			Collider wall = Box("Wall", robot.transform.position + new Vector3(0.75f * side, 0, 0), new Vector3(0.5f, 5, 1), "Untagged", Walls);
			Input.SetAxis("Horizontal", side);
			OnFloor(body, 0.2f);
			Assert.Equal(0f, body.velocity.x);
			Object.Destroy(wall.gameObject);
		}

		// With a box 2.5 above the robot, holding Space for five frames gives no upward speed.
		// Three frames after the box is removed, the jump speed is between 8 and 10.
		Collider ceiling = Box("Ceiling", robot.transform.position + new Vector3(0, 2.5f, 0), Vector3.one);
		Input.SetKey(KeyCode.Space, true);
		OnFloor(body, 0.1f);
		Assert.Equal(0f, body.velocity.y);
		Object.Destroy(ceiling.gameObject);
		OnFloor(body, 0.06f);
		Assert.InRange(body.velocity.y, 8, 10);
	}

	[Fact]
	public void BalanceBeamTiltsAndIsCountered()
	{
		MainCharacterController robot = Robot();
		Rigidbody body = robot.rigidbody;
		// The beam is tagged Balance and the floor at x 10 is not, so moving the robot to x 10
		// ends balancing.
		Box("Beam", new Vector3(0, -0.25f, 0), new Vector3(4, 0.5f, 1), "Balance");
		Box("Floor", new Vector3(10, -0.5f, 0), new Vector3(4, 1, 1));
		OnFloor(body, 0.02f);
		Assert.True(robot.balance);
		// Walking speed is 0.5 on the beam and 1.35 off it.
		Assert.Equal(0.5f, robot.walkingSpeed);
		float start = Mathf.Abs(robot.balanceRotation);
		OnFloor(body, 0.5f);
		float tilt = robot.balanceRotation;
		// Left alone for half a second, the tilt grows to more than 1.5 times its starting size,
		// and the robot's x angle matches it. Vertical input against the tilt's sign shrinks the
		// tilt in one frame.
		Assert.True(Mathf.Abs(tilt) > start * 1.5f);
		Assert.Equal(0f, Mathf.DeltaAngle(robot.transform.localEulerAngles.x, tilt), 3);
		Input.SetAxis("Vertical", tilt > 0 ? -1 : 1);
		OnFloor(body, 0.02f);
		Assert.True(Mathf.Abs(robot.balanceRotation) < Mathf.Abs(tilt));

		robot.transform.localEulerAngles = Vector3.zero;
		// Starting at 89 and pushing further, the tilt stops at 90.
		robot.balanceRotation = 89;
		Input.SetAxis("Vertical", 1);
		OnFloor(body, 0.02f);
		Assert.Equal(90f, robot.balanceRotation);

		// Off the beam, a 30 degree lean eases to 26 within one frame.
		robot.transform.localEulerAngles = new Vector3(30, 0, 0);
		robot.transform.position = new Vector3(10, 0, 0);
		OnFloor(body, 0.02f);
		Assert.False(robot.balance);
		Assert.Equal(1.35f, robot.walkingSpeed);
		Assert.Equal(26f, robot.transform.localEulerAngles.x, 3);
	}

	[Fact]
	public void BulletsDeathRespawnAndElevator()
	{
		MainCharacterController robot = Robot();
		// A Respawn trigger reloads scene 3.
		robot.SendMessage("OnTriggerEnter", Box("Pit", Vector3.zero, Vector3.one, "Respawn"));
		Host.Frame(0.02f);
		Assert.Equal(3, Application.loadedLevel);

		// The scene index is reset to 0, so the later LoadsAfter can tell when scene 3 is loaded
		// again.
		Application.loadedLevel = 0;
		robot = Robot();
		Host.Frame(0.02f);
		GameObject lift = Obj("Lift");
		Collider liftTrigger = Box("LiftTrigger", Vector3.zero, Vector3.one, "Elevator");
		liftTrigger.transform.parent = lift.transform;
		// The trigger is a child of Lift. One second after entering it, the Lift has risen to y 4.
		robot.SendMessage("OnTriggerEnter", liftTrigger);
		Host.Run(1);
		Assert.Equal(4f, lift.transform.position.y, 3);

		Collider shot = Box("Bullet", Vector3.zero, Vector3.one, "Bullet");
		robot.SendMessage("OnCollisionEnter", new Collision(shot, Vector3.zero));
		// A Bullet collision costs 2 health here, bringing health to 8. When a hit lands at 2
		// health, the robot dies.
		Assert.Equal(8, robot.health);
		robot.health = 2;
		robot.SendMessage("OnCollisionEnter", new Collision(shot, Vector3.zero));
		Host.Frame(0.02f);
		// On death, each named part is detached from the model and given a collider and a body of
		// mass 15, and an explosion is spawned.
		foreach (string part in new[] { "Plane", "Sphere_002", "Sphere" })
		{
			GameObject g = GameObject.Find(part);
			Assert.Null(g.transform.parent);
			Assert.NotNull(g.collider);
			Assert.Equal(15f, g.rigidbody.mass);
		}
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		LoadsAfter(3, 3);
	}

	[Fact]
	public void EnemySeesAimsShootsChasesAndJumps()
	{
		GameObject player = Obj("_Character", new Vector3(5, 0, 0));
		GameObject enemy = Obj("Enemy");
		Rigidbody body = enemy.AddComponent<Rigidbody>();
		body.useGravity = false;
		PlatformerEnemyAi ai = enemy.AddComponent<PlatformerEnemyAi>();
		ai.target = player.transform;
		ai.mask = 1 << Walls;
		// Both pursue values seen in this test: it is -1 before the enemy sees the player and 1
		// once it does, with the player on the +x side.
		ai.pursue = -1;
		ai.move = ai.jump = true;
		ai.shootPivot = Obj("Pivot", Vector3.zero, enemy.transform).transform;
		ai.shootSource = Obj("Source", new Vector3(0.5f, 0, 0), enemy.transform).transform;
		GameObject prefab = Obj("Bullet");
		prefab.AddComponent<Rigidbody>().useGravity = false;
		prefab.AddComponent<bullet>().explosion = Obj("BulletExplosion").transform;
		ai.shootBullet = prefab.transform;
		// This wall on the Walls layer stands between the enemy at x 0 and the player at x 5. For
		// half a second it blocks sight, so the enemy neither switches pursuit nor shoots.
		Collider wall = Box("Wall", new Vector3(2.5f, 0, 0), new Vector3(1, 5, 1), "Untagged", Walls);
		Host.Run(0.5f);
		Assert.False(ai.seeTarget);
		Assert.Equal(-1, ai.pursue);
		Assert.Null(GameObject.Find("Bullet(Clone)"));

		Object.Destroy(wall.gameObject);
		Box("Floor", new Vector3(0, -0.6f, 0), new Vector3(10, 1, 1));
		// With the blocking wall gone and a floor below, one frame is enough for the enemy to see
		// the player, turn to pursue, jump, raise its gun pivot and fire.
		Box("BackWall", new Vector3(-0.75f, 0, 0), new Vector3(0.5f, 5, 1));
		Host.Frame(0.02f);
		Assert.True(ai.seeTarget);
		Assert.Equal(1, ai.pursue);
		Assert.True(body.velocity.y > 1);
		Assert.True(ai.shootPivot.localEulerAngles.z > 0);
		GameObject shot = GameObject.Find("Bullet(Clone)");
		// The bullet leaves along (5, 1, 0), within 2 degrees.
		Assert.Equal(0f, Vector3.Angle(shot.rigidbody.velocity, new Vector3(5, 1, 0)), 2);
		// A collision removes the bullet and leaves its explosion.
		shot.SendMessage("OnCollisionEnter");
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		Assert.NotNull(GameObject.Find("BulletExplosion(Clone)"));
		// No new shot comes 0.4 seconds later, but one does by 0.6 seconds. By then the enemy is
		// also running toward the player at more than 2.
		Host.Run(0.4f);
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		Host.Run(0.2f);
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
		Assert.True(body.velocity.x > 2);
	}

	[Fact]
	public void CameraFollowsLeadsSnapsAndKeepsItsHeight()
	{
		GameObject player = Obj("_Character");
		player.tag = "Player";
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(2, 0, 0);
		GameObject cam = Obj("Main Camera", new Vector3(0, 0, -50));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The camera starts at z -50 with distance -10. After one frame it has moved only partway,
		// to between -49.9 and -45.
		cam.AddComponent<CameraScript>().distance = -10;
		Host.Frame(0.02f);
		Assert.InRange(cam.transform.position.z, -49.9f, -45);

		// Inside a CameraTrigger room with lerpMode 1, the camera sits exactly at the target plus
		// the room's distance of -5 in z.
		CameraRoom room = Box("Room", Vector3.zero, Vector3.one, "CameraTrigger").gameObject.AddComponent<CameraRoom>();
		room.target = player.transform;
		room.lerpMode = 1;
		room.distance = -5;
		cam.SendMessage("OnTriggerStay", room.collider);
		Host.Frame(0.02f);
		Assert.Equal(player.transform.position + new Vector3(0, 0, -5), cam.transform.position);
		// Room mode 1 makes the camera lead the player, who moves at x speed 2: after three
		// seconds the camera is 2 to 2.6 ahead.
		room.mode = 1;
		cam.SendMessage("OnTriggerStay", room.collider);
		Host.Run(3);
		Assert.InRange(cam.transform.position.x - player.transform.position.x, 2, 2.6f);

		// With ground below and the camera placed at y 3, a second of following keeps its height
		// at exactly 3 while it still leads.
		Box("Ground", new Vector3(0, -0.75f, 0), new Vector3(1000, 1, 100));
		cam.transform.position = new Vector3(cam.transform.position.x, 3, -5);
		Host.Run(1);
		Assert.Equal(3f, cam.transform.position.y);
		Assert.InRange(cam.transform.position.x - player.transform.position.x, 2, 2.6f);
	}

	[Fact]
	public void EndOfLevelPushAndInvisibleWall()
	{
		GameObject robot = Obj("_Character", new Vector3(0, 1, 0));
		robot.AddComponent<Rigidbody>().useGravity = false;
		robot.AddComponent<endOfLevel>();
		GameObject wall = Obj("Wall");
		wall.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0.8f);
		Renderer invisible = Obj("Invisible", Vector3.zero, wall.transform).AddComponent<Renderer>();
		invisible.gameObject.AddComponent<invisibleWall>();
		Host.Frame(0.02f);
		// The invisible child takes half of its parent's 0.8 alpha, so 0.4.
		Assert.Equal(0.4f, invisible.material.color.a, 5);
		robot.SendMessage("OnTriggerStay", Box("End", Vector3.zero, new Vector3(10, 1, 1), "EndOfLevel"));
		// A single OnTriggerStay in EndOfLevel, with no frame after it, gives an upward velocity
		// of 6 × 0.02 = 0.12. This is 6 times the length of the frame run before it.
		Assert.Equal(new Vector3(0, 6 * 0.02f, 0), robot.rigidbody.velocity);
	}
}
