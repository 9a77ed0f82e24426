using UnityEngine;

public class cookieMove : MonoBehaviour {
	public Transform myTransform; // this transform
	public float speed = 100f; // units moved per second at top speed
	public Vector3 dir; // the direction the character is traveling in
	
	void Start () {
		myTransform = transform; // sets myTransform variable
	}
	
	/// <summary>
	/// Scaling by deltaTime makes speed per second; dir's length scales it too.
	/// </summary>
	void Update () {
		//moves the object along the direction it's already going
		myTransform.position += dir * speed * Time.deltaTime;
	}
}
