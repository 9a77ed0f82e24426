/*
 * In edit or play mode, an on-screen button builds a hinge chain of length prefab links under this
 * object and hangs target from the last one.
 */
using UnityEngine;
 
[ExecuteInEditMode]
public class createChain : MonoBehaviour {

	public Transform prefab;
	public int length = 0;
	public Transform l;
	public Transform target;
	
	void CreateChain () {
		l = transform;
		
		for(int i = 0; i < length; i++)
		{
			Transform newChain = (Transform) Instantiate(prefab, Vector3.zero, Quaternion.identity);
			newChain.parent = l;
			newChain.localEulerAngles = new Vector3(90,0,0);
			newChain.localPosition = new Vector3(-2.6f,0,0);
			newChain.localScale = Vector3.one;
			l.hingeJoint.connectedBody = newChain.rigidbody;
			l = newChain;
		}
		// Every link, this object included, needs a HingeJoint; with length 0 the target hangs
		// straight from this object.
		l.hingeJoint.connectedBody = target.rigidbody;
		target.parent = l;
	}
	
	public void OnGUI()
	{
		if(GUI.Button(new Rect(0,0,100,100), "Create chain"))
		{
			CreateChain();
		}
	}
}
