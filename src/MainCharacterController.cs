/*
 * Controls the player robot, with input read each frame and physics applied in fixed steps. Update
 * bobs and turns the visible model, casts rays for ground, tilts the robot on balance beams and
 * reads jump and horizontal input. FixedUpdate turns the shared fields move and jump into
 * impulses, extra gravity and per-axis drag. Triggers set the balance flag, capture an elevator or
 * reload level 3, and bullets cost 2 health. At zero health the Death coroutine breaks the model
 * apart and reloads level 3 after three seconds.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainCharacterController : MonoBehaviour
{
	public Transform myTransform;
	public float walkingSpeed;
	public float normalSpeed;
	public float balanceWalkingSpeed;
	public float jumpStrength;
	public Vector3 maxVelocity;
	public Vector3 drag;
	/// <summary>
	/// Only x is ever written, by GetMotionInput; y and z stay zero, so the walking impulse is
	/// purely sideways.
	/// </summary>
	Vector3 move;
	public float gravity;
	public LayerMask mask;
	public bool grounded;
	bool canJump;
	/// <summary>
	/// Set in Update by Jump and cleared by the next FixedUpdate that applies it, so a press is
	/// held until a physics step uses it.
	/// </summary>
	bool jump;
	public bool balance;
	public float balanceRotation;
	public Transform explosion;
	public int health;
	/// <summary>
	/// Latches once health reaches zero, so Death starts only once and Update does nothing
	/// afterwards.
	/// </summary>
	bool dead;
	public Transform rendererTransform;
	public GameObject ren;
	public GameObject ren2;
	public GameObject ren3;
	/// <summary>
	/// Becomes the parent of a trigger tagged "Elevator"; while set, Update raises it 4 units per
	/// second, and nothing here clears it.
	/// </summary>
	public Transform elevator;
	public MainCharacterController()
	{
		walkingSpeed = 5;
		normalSpeed = 1.35f;
		balanceWalkingSpeed = 0.5f;
		jumpStrength = 10;
		health = 10;
	}
	
	public void Start()
	{
		myTransform = transform;
		// The console command "setSpeed" passes its words to SetSpeed, which reads only the first.
		DebugConsole.RegisterCommand("setSpeed", SetSpeed);
	}
	
	public void SetSpeed(string[] args)
	{
		normalSpeed = UnityScript.Lang.UnityBuiltins.parseFloat(args[0]);
	}
	
	public void Update()
	{
		if (dead)
		{
			return;
		}
		if (health <= 0)
		{
			dead = true;
			StartCoroutine(Death());
		}
		var rendererPosition = rendererTransform.localPosition;
		// Bobs the model between 0.75 and 0.85 with a period of pi seconds; for example, at t =
		// pi/4 the height is 0.8 + 1/20 = 0.85.
		rendererPosition.y = 0.8f + Mathf.Sin(Time.time * 2) / 20;
		rendererTransform.localPosition = rendererPosition;
		var rendererTurn = rendererTransform.localEulerAngles;
		// Faces 270 degrees for zero or leftward input, so an idle robot faces left, and 90
		// degrees otherwise.
		rendererTurn.y = (move.x <= 0) ? 270 : 90;
		rendererTransform.localEulerAngles = rendererTurn;
		var rendererRotation = rendererTransform.localEulerAngles;
		// Leans the model forward up to 20 degrees at full input.
		rendererRotation.x = Mathf.Abs(move.x) * 20;
		rendererTransform.localEulerAngles = rendererRotation;
		// UpdateGrounded must run first because it sets both grounded and balance, which Balance
		// reads. It also overrides each frame any balance value set by the triggers.
		UpdateGrounded();
		Balance();
		if (!balance)
		{
			// Off the beam the robot walks at normalSpeed, which SetSpeed sets.
			walkingSpeed = normalSpeed;
			UpdateCanJump();
			Jump();
			var bodyAngles = transform.localEulerAngles;
			// Off the beam, eases the body's pitch back to 0 at 200 degrees per second to undo the
			// tilt that Balance set.
			bodyAngles.x = Mathf.MoveTowardsAngle(transform.localEulerAngles.x, 0, Time.deltaTime * 200);
			transform.localEulerAngles = bodyAngles;
			balanceRotation = 0;
		}
		else
		{
			walkingSpeed = balanceWalkingSpeed;
		}
		GetMotionInput();
		if (elevator != null)
		{
			var elevatorPosition = elevator.position;
			elevatorPosition.y = elevator.position.y + 4 * Time.deltaTime;
			elevator.position = elevatorPosition;
		}
	}
	
	/// <summary>
	/// Turns on gravity, gives three named parts of the model box colliders and 15-mass
	/// rigidbodies, and unparents them so they fall apart. It then spawns the explosion, waits 3
	/// seconds and loads scene index 3.
	/// </summary>
	public IEnumerator Death()
	{
		rigidbody.useGravity = true;
		GameObject.Find("VONN901_14/Plane").AddComponent(typeof(BoxCollider));
		GameObject.Find("VONN901_14/Sphere_002").AddComponent(typeof(BoxCollider));
		GameObject.Find("VONN901_14/Sphere").AddComponent(typeof(BoxCollider));
		GameObject.Find("VONN901_14/Plane").AddComponent(typeof(Rigidbody));
		GameObject.Find("VONN901_14/Sphere_002").AddComponent(typeof(Rigidbody));
		GameObject.Find("VONN901_14/Sphere").AddComponent(typeof(Rigidbody));
		GameObject.Find("VONN901_14/Plane").rigidbody.mass = 15;
		GameObject.Find("VONN901_14/Sphere_002").rigidbody.mass = 15;
		GameObject.Find("VONN901_14/Sphere").rigidbody.mass = 15;
		GameObject.Find("VONN901_14/Plane").transform.parent = null;
		GameObject.Find("VONN901_14/Sphere_002").transform.parent = null;
		GameObject.Find("VONN901_14/Sphere").transform.parent = null;
		Instantiate(explosion, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(3);
		Application.LoadLevel(3);
	}
	
	public void OnTriggerEnter(Collider c)
	{
		// A trigger tagged "Balance" sets the flag, but UpdateGrounded recomputes it from the
		// ground ray every frame.
		if (c.collider.CompareTag("Balance"))
		{
			balance = true;
		}
		if (c.collider.CompareTag("Respawn"))
		{
			Application.LoadLevel(3);
		}
		if (c.collider.CompareTag("Elevator"))
		{
			elevator = c.transform.parent;
		}
	}
	
	public void OnCollisionEnter(Collision c)
	{
		if (c.collider.CompareTag("Bullet"))
		{
			// With the starting health of 10, five bullet hits bring it to 0 and Update starts
			// Death.
			health -= 2;
		}
	}
	
	public void OnTriggerExit(Collider c)
	{
		if (c.collider.CompareTag("Balance"))
		{
			balance = false;
			// Resetting to 0 makes Balance pick a new random starting tilt the next time the robot
			// is on a beam.
			balanceRotation = 0;
		}
	}
	
	public void Balance()
	{
		if (balance && grounded)
		{
			if (balanceRotation == 0)
			{
				// A starting tilt between -2.5 and 2.5 degrees, so the beam always begins tipping
				// one way.
				balanceRotation = (UnityEngine.Random.value - 0.5f) * 5;
			}
			// The tilt grows in proportion to itself, at 1.4 per second when standing and up to
			// 2.8 per second once the absolute value of move.x reaches about 0.53. For example, a
			// tilt of 2 at full input with a step of 0.02 becomes 2 + 2*1.4*2*0.02 = 2.112.
			balanceRotation += balanceRotation * 1.4f * (Mathf.Clamp01(1.9f * Mathf.Abs(move.x)) + 1) * Time.deltaTime;
			// Vertical input pushes the tilt back at up to 75 degrees per second.
			balanceRotation += Input.GetAxisRaw("Vertical") * 75 * Time.deltaTime;
			var max = 90;
			// Clamps the tilt to the range -90 to 90.
			balanceRotation = (balanceRotation <= max) ? ((balanceRotation >= -max) ? balanceRotation : -max) : max;
			var balanceAngles = transform.localEulerAngles;
			balanceAngles.x = balanceRotation;
			transform.localEulerAngles = balanceAngles;
		}
		else
		{
			var levelAngles = transform.localEulerAngles;
			// When not balancing, only roll is zeroed here; Update eases pitch back separately.
			levelAngles.z = 0;
			transform.localEulerAngles = levelAngles;
		}
	}
	
	public void FixedUpdate()
	{
		// Axis values within 0.1 of zero produce no walking impulse.
		var deadZone = 0.1f;
		// Walking either way needs three rays (head, top, feet) to find no wall within 0.51 on
		// that side.
		if ((move.x > deadZone || move.x < -deadZone) && !Physics.Raycast(myTransform.position + transform.up, transform.right * move.x, 0.51f, mask) && !Physics.Raycast(myTransform.position + transform.up + transform.up, transform.right * move.x, 0.51f, mask) && !Physics.Raycast(transform.position - transform.up, transform.right * move.x, 0.51f, mask))
		{
			// Adds an impulse every physics step, so the speed settles only where the drag added
			// at the end of FixedUpdate balances it.
			rigidbody.AddForce(move * walkingSpeed, ForceMode.Impulse);
		}
		if (jump)
		{
			var jumpVelocity = rigidbody.velocity;
			// Zeroing the vertical velocity first makes the jump height the same whether the robot
			// was falling or rising.
			jumpVelocity.y = 0;
			rigidbody.velocity = jumpVelocity;
			rigidbody.AddForce(transform.up * jumpStrength, ForceMode.Impulse);
			jump = false;
		}
		if (!grounded)
		{
			// In the air the configurable gravity is added; on the ground a fixed 10 is added
			// instead, holding the robot down.
			rigidbody.AddForce(-Vector3.up * gravity, ForceMode.Acceleration);
		}
		else
		{
			rigidbody.AddForce(-Vector3.up * 10, ForceMode.Acceleration);
		}
		// Drag works on each axis in proportion to velocity; for example, with drag.x 2 and a
		// velocity.x of 3, it adds a force of -6 on x.
		var velocityWithDrag = new Vector3(-rigidbody.velocity.x * drag.x, -rigidbody.velocity.y * drag.y, -rigidbody.velocity.z * drag.z);
		rigidbody.AddForce(velocityWithDrag, ForceMode.Force);
	}
	
	public void Jump()
	{
		if (Input.GetKey(KeyCode.Space) && grounded && canJump)
		{
			jump = true;
		}
	}
	
	public void UpdateCanJump()
	{
		canJump = true;
		// Three upward rays, each 1.1 long, start 1 unit above the origin: one at the centre and
		// one 0.5 to each side. Any hit means low headroom and blocks jumping.
		if (Physics.Raycast(myTransform.position + transform.up, myTransform.up, 1.1f))
		{
			canJump = false;
		}
		else if (Physics.Raycast(myTransform.position + transform.up - myTransform.right * 0.5f, myTransform.up, 1.1f))
		{
			canJump = false;
		}
		else if (Physics.Raycast(myTransform.position + transform.up + myTransform.right * 0.5f, myTransform.up, 1.1f))
		{
			canJump = false;
		}
	}
	
	public void UpdateGrounded()
	{
		grounded = false;
		// The first ray that hits fills hitDown; if none hits, its collider stays null and balance
		// is cleared below.
		RaycastHit hitDown = new RaycastHit();
		// The rays start 1 unit up and reach 1.05, so ground counts only within 0.05 below the
		// origin, checked at the centre and 0.5 to each side.
		if (Physics.Raycast(myTransform.position + transform.up, -myTransform.up, out hitDown, 1.05f))
		{
			grounded = true;
		}
		else if (Physics.Raycast(myTransform.position + transform.up - myTransform.right * 0.5f, -myTransform.up, out hitDown, 1.05f))
		{
			grounded = true;
		}
		else if (Physics.Raycast(myTransform.position + transform.up + myTransform.right * 0.5f, -myTransform.up, out hitDown, 1.05f))
		{
			grounded = true;
		}
		// Balance follows the tag of the ground the ray found, so stepping off the beam onto other
		// ground clears it.
		if (hitDown.collider)
		{
			if (hitDown.collider.CompareTag("Balance"))
			{
				balance = true;
			}
			else
			{
				balance = false;
			}
		}
		else
		{
			balance = false;
		}
	}
	
	public void GetMotionInput()
	{
		// GetAxis is smoothed, so move.x ramps toward the key's value, and the lean and tilt speed
		// follow it.
		move.x = Input.GetAxis("Horizontal");
	}
	
}
