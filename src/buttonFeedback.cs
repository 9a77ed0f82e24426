/*
 * Enlarges the object to 1.4 times its starting scale while hovered, restoring it on exit.
 */
using UnityEngine;

public class buttonFeedback : MonoBehaviour {
	
	// Use this for initialization
	Vector3 size;
	void Start () {
		size = transform.localScale;
	}
	
	void OnMouseOver () {
		transform.localScale = size * 1.4f;
	}
	
	void OnMouseExit()
	{
	transform.localScale = size;
	}
}
