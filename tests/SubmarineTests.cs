using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SubmarineTests : Scene
{
	// _Submarine as scene 2 holds it, facing left, with the parts that come off when it explodes.
	internal static Submarine Sub()
	{
		GameObject g = Obj("_Submarine");
		// Yaw 180 makes the sub face -x, so forward thrust shows up as negative x velocity.
		g.transform.eulerAngles = new Vector3(0, 180, 0);
		Rigidbody body = g.AddComponent<Rigidbody>();
		body.useGravity = false;
		// Rotation starts frozen; the explosion test expects these constraints to be cleared.
		body.constraints = RigidbodyConstraints.FreezeRotation;
		Submarine sub = g.AddComponent<Submarine>();
		sub.turbine = Obj("Turbine", default(Vector3), g.transform).transform;
		sub.shield = Obj("Shield", default(Vector3), g.transform);
		sub.particles = Obj("Bubbles", default(Vector3), g.transform).AddComponent<ParticleSystem>();
		// Both explosion fields share one transform.
		sub.explosion1 = sub.explosion2 = Obj("Explosion").transform;
		sub.mineExplosion = Obj("MineExplosion").transform;
		// The parts are found by name later, so these exact names matter; the explosion test
		// expects each one to be detached and given mass.
		foreach (string part in new[] { "Fin_R", "Fin_L", "Proppel" })
			Obj(part, default(Vector3), g.transform).AddComponent<Animation>();
		Obj("Fin_R_", default(Vector3), GameObject.Find("Fin_R").transform);
		Obj("Fin_L_", default(Vector3), GameObject.Find("Fin_L").transform);
		// Steps one 0.02-second frame so the sub has run once before the test sets input.
		Host.Frame(0.02f);
		return sub;
	}

	[Fact]
	public void DriveTurnFlipAndSink()
	{
		Submarine sub = Sub();
		Rigidbody body = sub.rigidbody;
		Host.Run(1);
		// With no input, one second of sinking brings vertical velocity to about -3.
		Assert.InRange(body.velocity.y, -3.1f, -2.9f);
		Assert.Equal(2f, sub.particles.emissionRate);
		// Velocity is cleared so the next check measures thrust alone.
		body.velocity = Vector3.zero;
		Input.SetAxis("Vertical", 1);
		Host.Run(1);
		// Full throttle gives about -2 along x, which is the sub's forward, with almost no
		// sinking, and the particle rate rises from 2 to 6.
		Assert.InRange(body.velocity.x, -2.1f, -1.9f);
		Assert.InRange(body.velocity.y, -0.1f, 0);
		Assert.Equal(6f, sub.particles.emissionRate);
		Assert.NotEqual(Quaternion.identity, sub.turbine.localRotation);
		Assert.Contains("Health: 10", GUI.labels);
		Input.SetAxis("Horizontal", 1);
		// Two 0.02-second frames of steering give an angular velocity of 0.02 that lies along the
		// forward axis, because its cross product with forward is zero.
		Host.Run(0.04f);
		Assert.Equal(0.02f, body.angularVelocity.magnitude, 3);
		Assert.Equal(Vector3.zero, Vector3.Cross(body.angularVelocity, sub.transform.forward));
		Input.SetAxis("Horizontal", 0);
		body.angularVelocity = Vector3.zero;
		Input.SetKey(KeyCode.Space, true);
		// After 0.9 s of Space the yaw is about 90 degrees from 180, and after another second it
		// settles at 0, so the sub has turned to face +x.
		Host.Run(0.9f);
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(sub.transform.eulerAngles.y, 180)), 88, 92);
		Host.Run(1);
		Assert.InRange(sub.transform.eulerAngles.y, 0, 0.01f);
	}

	[Fact]
	public void HitsShieldMinesAndTheExplosion()
	{
		Submarine sub = Sub();
		Collider rock = Box("Rock", Vector3.zero, Vector3.one);
		Collider mine = Box("Mine", new Vector3(3, 0, 0), Vector3.one, "Mine");
		sub.SendMessage("OnCollisionEnter", new Collision(rock, Vector3.zero));
		Assert.Equal(9, sub.health);
		Assert.True(sub.shield.active);
		// While the shield is up, a mine costs no health but is still destroyed and spawns a
		// MineExplosion clone.
		sub.SendMessage("OnCollisionEnter", new Collision(mine, Vector3.zero));
		Assert.Equal(9, sub.health);
		Assert.Null(GameObject.Find("Mine"));
		Assert.NotNull(GameObject.Find("MineExplosion(Clone)"));
		Host.Run(1.1f);
		Assert.False(sub.shield.active);
		// Once the shield is down, a mine takes 3 health (9 to 6), where the rock took 1.
		sub.SendMessage("OnCollisionEnter", new Collision(Box("Mine", Vector3.zero, Vector3.one, "Mine"), Vector3.zero));
		Assert.Equal(6, sub.health);

		sub.health = 1;
		// Waits out the shield so the next hit lands and brings health to 0.
		Host.Run(1.1f);
		sub.SendMessage("OnCollisionEnter", new Collision(rock, Vector3.zero));
		Host.Frame(0.02f);
		Assert.Equal(RigidbodyConstraints.None, sub.rigidbody.constraints);
		Assert.True(sub.rigidbody.useGravity);
		foreach (string part in new[] { "Fin_R", "Fin_L", "Proppel" })
		{
			GameObject g = GameObject.Find(part);
			Assert.Null(g.transform.parent);
			Assert.Equal(part == "Proppel" ? 8 : 7, g.rigidbody.mass);
		}
		Assert.NotNull(GameObject.Find("Fin_R_").collider);
		Assert.Null(GameObject.Find("Fin_L").animation);
		// The explosion loads level 2 after 5.5 s: not by 5.4 s, but by 5.6 s.
		LoadsAfter(5.5f, 2);
	}

	[Fact]
	public void TutorialWaypointsAndCurrents()
	{
		Submarine sub = Sub();
		Collider tutorial = Box("Tutorial", Vector3.zero, Vector3.one, "SubTut");
		tutorialController controller = tutorial.gameObject.AddComponent<tutorialController>();
		controller.waypoints = new List<Transform>();
		GameObject[] ways = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			ways[i] = Box("Way" + i, new Vector3(i * 5, 0, 0), Vector3.one, "SubTutWay").gameObject;
			ways[i].transform.parent = tutorial.transform;
			ways[i].AddComponent<Animation>();
			// Waypoints start inactive; the tutorial trigger turns on only the first.
			ways[i].active = false;
		}
		Host.Frame(0.02f);
		sub.SendMessage("OnTriggerEnter", tutorial);
		Assert.Null(tutorial.gameObject.collider);
		Assert.True(ways[0].active && !ways[1].active);
		Assert.Equal("tutorialWaypointBirth", ways[0].animation.clip);
		sub.SendMessage("OnTriggerEnter", ways[0].collider);
		Assert.Equal("tutorialWaypoint", ways[0].animation.clip);
		Assert.True(ways[1].active);
		Assert.Equal("tutorialWaypointBirth", ways[1].animation.clip);
		Host.Run(0.6f);
		Assert.Null(GameObject.Find("Way0"));

		sub.rigidbody.velocity = Vector3.zero;
		sub.SendMessage("OnTriggerStay", Box("Current", sub.transform.position + new Vector3(0, 2, 0), Vector3.one, "SubPush"));
		// A current box sitting 2 units above pushes the sub down by Time.deltaTime in one stay
		// message.
		Assert.Equal(-Time.deltaTime, sub.rigidbody.velocity.y, 5);
	}

	[Fact]
	public void HelpingLinesFollowTheWaypoints()
	{
		GameObject target = Obj("_Submarine", new Vector3(5, 0, 0));
		GameObject lineObject = Obj("Line");
		LineRenderer line = lineObject.AddComponent<LineRenderer>();
		helpingLines lines = lineObject.AddComponent<helpingLines>();
		lines.target = target.transform;
		lines.waypoints = new List<Vector3>();
		for (int i = 0; i < 6; i++)
			lines.waypoints.Add(new Vector3(i * 10, i, 0));
		Host.Frame(0.02f);
		Assert.Equal(target.transform.position, line.GetPosition(0));
		// With the target at x=5 the line jumps to (20,2); at x=25 it starts at (30,3), and the
		// points past the end repeat the last waypoint.
		Assert.Equal(new Vector3(20, 2, 0), line.GetPosition(1));
		target.transform.position = new Vector3(25, 0, 0);
		Host.Frame(0.02f);
		Assert.Equal(new Vector3(30, 3, 0), line.GetPosition(1));
		Assert.Equal(new Vector3(40, 4, 0), line.GetPosition(2));
		Assert.Equal(new Vector3(50, 5, 0), line.GetPosition(5));
		target.transform.position = new Vector3(45, 0, 0);
		Host.Frame(0.02f);
		// Past the last waypoint the line stays active for one frame and is switched off on the
		// next.
		Assert.True(lineObject.active);
		Host.Frame(0.02f);
		Assert.False(lineObject.active);
	}
}
