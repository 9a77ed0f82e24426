/*
 * Lets a hanging body swing briefly whenever trackingObject becomes active, then freezes it; while
 * inactive it is kinematic and drifts back to its start position.
 */
using UnityEngine;
using System.Collections;

public class chainMenu : MonoBehaviour {
	
	public GameObject trackingObject;
	public Rigidbody r;
	Vector3 pos;
	
	// Use this for initialization
	void Start () {
		pos = transform.position;
	}
	
	bool wasActive;
	float t;
	
	// Update is called once per frame
	void Update () {
	
		if(wasActive != trackingObject.active)
		{
			if(trackingObject.active)
			StartCoroutine(Chain());
			
			wasActive = trackingObject.active;
		}
		if(!trackingObject.active)
		{
			rigidbody.isKinematic = true;
			transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime/3);
		}
	}
	
	public IEnumerator Chain()
	{
		rigidbody.isKinematic = false;
		// Falls freely for one second, then freezes; the velocity of r is zeroed a tenth of a
		// second later.
		yield return new WaitForSeconds(1);		
		rigidbody.isKinematic = true;
		yield return new WaitForSeconds(0.1f);
		r.velocity = Vector3.zero;
		
	}
	
}
