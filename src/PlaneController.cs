/*
 * Flies a rigidbody craft: Space thrusts along its local up axis, the horizontal axis spins it
 * about z, and an exhaust transform flickers with thrust. Start logs physics defaults and
 * registers console commands that overwrite them at runtime.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour {
	
	public float speed = 10;
	public float turnSpeed = 3;
	public float maxRot;
	public Transform ren,cam,fire;
	public float fireSize;
	Transform myTransform;
	float move;
	float turn;
	float rot;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		DebugConsole.Log("Default speed = " + speed);
		DebugConsole.Log("Default turn speed = " + turnSpeed);
		DebugConsole.Log("Default mass = " + rigidbody.mass);
		DebugConsole.Log("Default drag = " + rigidbody.drag);
		DebugConsole.Log("Default angular drag = " + rigidbody.angularDrag);
		DebugConsole.Log("Default max angular velocity = " + rigidbody.maxAngularVelocity);
		
		DebugConsole.RegisterCommand("setSpeed",SetSpeed);
		DebugConsole.RegisterCommand("setTurnSpeed",SetTurnSpeed);
		DebugConsole.RegisterCommand("setMass",SetMass);
		DebugConsole.RegisterCommand("setDrag",SetDrag);
		DebugConsole.RegisterCommand("setAngularDrag",SetAngularDrag);
		DebugConsole.RegisterCommand("setMaxAngularVelocity",SetMaxAngularVelocity);
	}
	
	void SetSpeed(string[] args){
		speed = float.Parse(args[0]);
	}
	
	void SetTurnSpeed(string[] args){
		turnSpeed = float.Parse(args[0]);
	}
	
	void SetMass(string[] args){
		rigidbody.mass = float.Parse(args[0]);
	}
	
	void SetDrag(string[] args){
		rigidbody.drag = float.Parse(args[0]);
	}
	
	void SetAngularDrag(string[] args){
		rigidbody.angularDrag = float.Parse(args[0]);
	}
	
	void SetMaxAngularVelocity(string[] args){
		// Also stored in maxRot because Update reapplies maxRot every frame and would otherwise
		// undo this value.
		rigidbody.maxAngularVelocity = maxRot = float.Parse(args[0]);
	}
	
	// Update is called once per frame
	void Update () {
		rigidbody.maxAngularVelocity = maxRot;
		if( Input.GetKey(KeyCode.Space))
			move = 1 * speed;
		else
			move = 0;
		
		turn = -Input.GetAxisRaw("Horizontal") * turnSpeed;
		// Exhaust size eases toward move/20 at two units per second; with speed 10 and Space held
		// it heads to 0.5.
		fireSize = Mathf.MoveTowards(fireSize, move/20, Time.deltaTime*2);
		Vector3 vec = fire.transform.localScale;
		// Adds up to one third at random each frame for flicker.
		vec.y = 0.3f + fireSize + Random.value/3;
		fire.transform.localScale = vec;
		
	}
	
	void FixedUpdate(){
		rigidbody.AddForce(myTransform.up * move, ForceMode.Acceleration);
		// turn already includes turnSpeed, so it is applied twice: turnSpeed 3 at full axis gives
		// torque 9.
		rigidbody.AddTorque(0,0,turn*turnSpeed);
	}
	
	void OnCollisionEnter(Collision h)
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		// After zeroing motion, pushes away from the first contact, scaled by ten times its
		// distance from the centre.
		rigidbody.AddForce((myTransform.position - h.contacts[0].point) * 10, ForceMode.Impulse);
	}
	
}
