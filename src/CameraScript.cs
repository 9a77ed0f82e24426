/*
 * Moves a camera after a target each frame, placing it at a fixed z offset plus a velocity-based
 * lead, and holding its height where a downward raycast hits. Trigger volumes tagged CameraTrigger
 * replace the target and tuning with values from their CameraRoom.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	
	public Transform target;
	public Transform cam;
	public float speed = 2;
	public float mode = 1.0f;
	public int lerpMode;
	public float distance = 10;
	public float raycastDistance = 1;
	
	private Vector3 vect;
	private Vector3 velVect;
	
	// Use this for initialization
	void Start () {
		if(target == null)
		target = GameObject.FindGameObjectWithTag("Player").transform;
		if(cam == null)
		cam = Camera.mainCamera.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(mode > 0)
		velVect = Vector3.Lerp(velVect, target.rigidbody.velocity * 1.3f, Time.deltaTime);
		// With mode 2 and a smoothed velocity of (1,0,0), the goal lies two units ahead in x.
		vect = new Vector3(target.position.x, target.position.y, target.position.z + distance) + (mode <= 0 ? Vector3.zero : velVect * mode);
		// lastY starts at 0, so the goal height never drops below zero until a raycast hit updates
		// it.
		if(vect.y < lastY)
		vect.y = lastY;
		bool raycast = Physics.Raycast(vect, - Vector3.up, raycastDistance);
		if(raycast)
		lastY = cam.position.y;
		vect.y = raycast ? cam.position.y : vect.y;
		
		if(lerpMode == 1)
		cam.position = vect;
		else
		cam.position = Vector3.Lerp(cam.position, vect, Time.deltaTime * speed);
	}
	
	float lastY;
	
	void OnTriggerStay(Collider c)
	{
		if(c.CompareTag("CameraTrigger"))
		{
			CameraRoom cr = c.gameObject.GetComponent(typeof(CameraRoom)) as CameraRoom;
			target = cr.target;
			speed = cr.speed;
			mode = cr.mode;
			distance = cr.distance;
			lerpMode = cr.lerpMode;
		}
	}
	
}
