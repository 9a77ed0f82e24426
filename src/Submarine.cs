/*
 * Drives a player submarine: Update reads input, flips its facing on Space, eases its yaw, spins
 * the turbine and sets bubble emission. FixedUpdate applies torque, thrust and sinking. Collisions
 * cost health and start a one-second shield, mines are destroyed on contact, and triggers drive a
 * tutorial or push the hull. At zero health Explode breaks the model apart and loads level 2.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Submarine : MonoBehaviour
{
	public int health;
	public float speed;
	float move;
	public float gravity;
	public float turnSpeed;
	float turn;
	/// <summary>
	/// Facing sign: -1 steers yaw toward 180 degrees and 1 toward 0; it multiplies both move and
	/// the torque.
	/// </summary>
	int rotated;
	public Transform turbine;
	float turbineRot;
	public Transform finA;
	public ParticleSystem particles;
	public Transform explosion1;
	public Transform explosion2;
	public Transform mineExplosion;
	public GameObject shield;
	bool shielded;
	float shieldTimer;
	bool exploded;
	public Submarine()
	{
		health = 10;
		speed = 2;
		gravity = 3;
		turnSpeed = 1;
		rotated = -1;
	}
	
	public void OnGUI()
	{
		GUI.Label(new Rect(0, 40, 200, 100), "Health: " + health.ToString());
	}
	
	public void Update()
	{
		turn = -Input.GetAxisRaw("Horizontal") * turnSpeed;
		// move is computed with the facing from before this frame's Space press is applied on the
		// next line.
		move = Input.GetAxis("Vertical") * speed * rotated;
		// Each Space press flips the facing sign between -1 and 1.
		rotated = (Input.GetKeyDown(KeyCode.Space)) ? -rotated : rotated;
		if (rotated == -1)
		{
			var leftAngles = transform.localEulerAngles;
			leftAngles.y = Mathf.MoveTowardsAngle(transform.localEulerAngles.y, 180, Time.deltaTime * 100);
			transform.localEulerAngles = leftAngles;
		}
		else
		{
			var rightAngles = transform.localEulerAngles;
			rightAngles.y = Mathf.MoveTowardsAngle(transform.localEulerAngles.y, 0, Time.deltaTime * 100);
			transform.localEulerAngles = rightAngles;
		}
		var levelAngles = transform.localEulerAngles;
		levelAngles.x = 0;
		transform.localEulerAngles = levelAngles;
		// The turbine's spin rate eases toward move at 5 units per second, so it spins up and down
		// rather than jumping.
		turbineRot = Mathf.MoveTowards(turbineRot, move, Time.deltaTime * 5);
		turbine.Rotate(Vector3.up * turbineRot * 100 * Time.deltaTime);
		if (particles != null)
			particles.emissionRate = 2 + Mathf.Abs(move) * 2;
		// The shield switches off once the time set on the last hit has passed.
		if (Time.time > shieldTimer && shield != null)
		{
			shielded = false;
			shield.active = false;
		}
		if (health <= 0 && !exploded)
		{
			exploded = true;
			StartCoroutine(Explode());
		}
	}
	
	/// <summary>
	/// Makes the hull fall freely, removes the shield and the fin animations, and detaches the fins
	/// and propeller as separate rigidbodies. It spawns two explosions half a second apart, removes
	/// the particles, and loads scene index 2 five seconds later.
	/// </summary>
	public IEnumerator Explode()
	{
		rigidbody.useGravity = true;
		rigidbody.constraints = RigidbodyConstraints.None;
		Destroy(shield);
		Destroy(GameObject.Find("Fin_R").animation);
		Destroy(GameObject.Find("Fin_L").animation);
		GameObject.Find("Fin_R").transform.parent = null;
		GameObject.Find("Fin_L").transform.parent = null;
		GameObject.Find("Proppel").transform.parent = null;
		GameObject.Find("Fin_R_").AddComponent(typeof(BoxCollider));
		GameObject.Find("Fin_L_").AddComponent(typeof(BoxCollider));
		GameObject.Find("Fin_R").AddComponent(typeof(Rigidbody));
		GameObject.Find("Fin_L").AddComponent(typeof(Rigidbody));
		GameObject.Find("Proppel").AddComponent(typeof(Rigidbody));
		GameObject.Find("Fin_R").rigidbody.mass = 7;
		GameObject.Find("Fin_L").rigidbody.mass = 7;
		GameObject.Find("Proppel").rigidbody.mass = 8;
		Instantiate(explosion1, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		Instantiate(explosion2, transform.position, Quaternion.identity);
		Destroy(particles.gameObject);
		yield return new WaitForSeconds(5);
		Application.LoadLevel(2);
	}
	
	public void FixedUpdate()
	{
		// move already carries the sign of rotated, so the thrust is along local right times input
		// times speed. For example, full input at speed 2 gives 2 whichever way the submarine
		// faces.
		rigidbody.AddTorque(transform.forward * turn * rotated, ForceMode.Force);
		rigidbody.AddRelativeForce(Vector3.right * move * rotated, ForceMode.Acceleration);
		// Sinking is applied only while there is no thrust input at all.
		if (Mathf.Abs(move) == 0)
		{
			rigidbody.AddForce(-Vector3.up * gravity, ForceMode.Acceleration);
		}
	}
	
	public void OnCollisionEnter(Collision c)
	{
		var tag = c.gameObject.tag;
		if (!shielded)
		{
			// A mine costs 3 health and anything else 1, then 1 second of shield follows in which
			// further hits cost nothing; 10 health survives three mines.
			health -= (tag == "Mine") ? 3 : 1;
			shieldTimer = Time.time + 1;
			shielded = true;
			shield.active = true;
		}
		// Mines explode and are destroyed on contact even while the shield is up.
		if (tag == "Mine")
		{
			Instantiate(mineExplosion, c.transform.position, Quaternion.identity);
			Destroy(c.gameObject);
		}
	}
	
	public void OnTriggerEnter(Collider c)
	{
		var tag = c.gameObject.tag;
		// A "SubTut" trigger starts the tutorial on its own object; a "SubTutWay" trigger reports
		// itself to the tutorial on its parent.
		if (tag == "SubTut")
		{
			(c.gameObject.GetComponent(typeof(tutorialController)) as tutorialController).StartTutorial();
		}
		else if (tag == "SubTutWay")
		{
			(c.transform.parent.GetComponent(typeof(tutorialController)) as tutorialController).TouchedWaypoint(c.transform);
		}
	}
	
	public void OnTriggerStay(Collider c)
	{
		var tag = c.gameObject.tag;
		if (tag == "SubPush")
		{
			// The push falls off with squared distance; within 1 of the trigger's centre it holds
			// its value at 1.
			rigidbody.AddForce(-c.transform.up * 4 / Mathf.Max((c.transform.position - transform.position).sqrMagnitude, 1), ForceMode.Force);
		}
	}
}
