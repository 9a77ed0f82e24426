/*
 * Spins about local z; faster eases toward 10 or 1, so speed 5 spins at up to 50 degrees per
 * second.
 */
using UnityEngine;

public class cogwheelRotate : MonoBehaviour {
	public float speed = 5;
	public bool fast;
	public float faster = 2;

	void Update () {
		if(fast)
		faster = Mathf.Lerp(faster, 10, Time.deltaTime * 4);
		else
		faster = Mathf.Lerp(faster, 1, Time.deltaTime*4);
		transform.Rotate(Vector3.forward*speed*faster*Time.deltaTime);
	}
}
