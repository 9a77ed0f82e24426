using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	
	public Camera cameraToLookAt;
	
	// Update is called once per frame
	void Update () {
		Vector3 v = cameraToLookAt.transform.position - transform.position;
		// Aims at the camera's position at this object's own height, so the object only turns
		// about the vertical axis.
		v.x = v.z = 0.0f;
		transform.LookAt( cameraToLookAt.transform.position - v ); 
	}
}
