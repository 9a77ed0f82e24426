/*
 * Runs an enemy that watches, turns toward, shoots at and follows one target. Update casts a line
 * to a point one unit above the target. When sight is reported it turns the gun pivot, fires on a
 * timer and, if enabled and standing, jumps at walls. FixedUpdate pushes the enemy along x toward
 * the target when move is set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlatformerEnemyAi : MonoBehaviour
{
	public bool seeTarget;
	/// <summary>
	/// At -1 it switches to 1 on first sight; at 1, seeTarget is forced true every frame
	/// afterwards, even with the view blocked. Other values leave sight to the line cast alone.
	/// </summary>
	public int pursue;
	public float walkingSpeed;
	public float lookSpeed;
	public Transform target;
	public float shootSpeed;
	public Transform shootBullet;
	public float shootRate;
	public Transform shootSource;
	public Transform shootPivot;
	public bool move;
	public bool jump;
	public float jumpForce;
	public LayerMask mask;
	public Vector3 moveVector;
	float shootTimer;
	public PlatformerEnemyAi()
	{
		walkingSpeed = 5;
		lookSpeed = 5;
		shootSpeed = 5;
		shootRate = 0.5f;
		jumpForce = 2;
		moveVector = Vector3.zero;
	}
	
	public void Start()
	{
	}
	
	public void Update()
	{
		See();
		if (pursue == 1)
		{
			seeTarget = true;
		}
		if (seeTarget)
		{
			Rotate();
			Shoot();
			if (jump && Physics.Raycast(transform.position, -transform.up, 0.51f))
			{
				Jump();
			}
		}
	}
	
	public void See()
	{
		// Any collider in the mask between the enemy and the point one unit above the target
		// blocks sight.
		if (!Physics.Linecast(transform.position, target.position + target.up, mask))
		{
			seeTarget = true;
			if (pursue == -1)
			{
				pursue = 1;
			}
		}
		else
		{
			seeTarget = false;
		}
	}
	
	public void Rotate()
	{
		// Vector3.Angle is unsigned, so the pivot aims only within 0 to 180 degrees and a target
		// below cannot be told from one the same angle above.
		var angle = Vector3.Angle(((target.position + target.up) - transform.position), transform.right);
		var pivotAngles = shootPivot.localEulerAngles;
		pivotAngles.z = Mathf.MoveTowardsAngle(shootPivot.localEulerAngles.z, angle, Time.deltaTime * lookSpeed);
		shootPivot.localEulerAngles = pivotAngles;
	}
	
	public void Shoot()
	{
		// shootTimer starts at 0, so the first shot fires at once and the next comes shootRate
		// seconds later, 0.5 by default.
		if (Time.time > shootTimer)
		{
			var myBullet = Instantiate(shootBullet, shootSource.position, Quaternion.identity) as Transform;
			myBullet.LookAt(target.position + target.up);
			// The direction is taken from the enemy's centre, not from shootSource, while LookAt
			// aims from the bullet's spawn point.
			myBullet.rigidbody.AddForce(((target.position + target.up) - transform.position).normalized * shootSpeed, ForceMode.Impulse);
			shootTimer = Time.time + shootRate;
		}
	}
	
	public void Jump()
	{
		// Jumps only when something lies within 0.51 to the left or right, so the enemy hops at
		// walls but not on open ground.
		if (Physics.Raycast(transform.position, transform.right, 0.51f) || Physics.Raycast(transform.position, -transform.right, 0.51f))
		{
			rigidbody.AddForce(transform.up * jumpForce, ForceMode.Impulse);
		}
	}
	
	public void FixedUpdate()
	{
		if (move)
		{
			moveVector = Vector3.zero;
			if (seeTarget)
			{
				// Clamping makes the push full strength once the x gap passes 1 unit and
				// proportional inside it; for example, a gap of 0.4 gives 0.4 times walkingSpeed.
				moveVector.x = Mathf.Clamp(target.position.x - (transform.position + target.up).x, -1, 1);
			}
			rigidbody.AddForce(moveVector * walkingSpeed, ForceMode.Acceleration);
		}
	}
}
