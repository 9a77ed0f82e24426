/*
 * At start, attaches this object's HingeJoint to the rigidbody of its last child transform, or to
 * null when it has none.
 */
using UnityEngine;

[RequireComponent(typeof(HingeJoint))]
[RequireComponent(typeof(Rigidbody))]
public class chain : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Rigidbody rigid = null;
		foreach(Transform child in transform)
		{
			rigid = child.rigidbody;
		}
		(gameObject.GetComponent(typeof(HingeJoint)) as HingeJoint).connectedBody = rigid;
	}
}
