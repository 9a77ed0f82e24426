/*
 * Hovering over the object sets the fast flag on each child of p's cogwheelRotate, and leaving the
 * object clears it. On entry, if the object has a rigidbody, it gets an impulse of 5 at its own
 * position. The impulse points away from the world point the cursor maps to.
 */
using System;
using UnityEngine;

[System.Serializable]
public class menuTabulka : MonoBehaviour
{
	public Transform p;
	
	public void OnMouseOver()
	{
		foreach (Transform child in p)
		{
			((cogwheelRotate)child.gameObject.GetComponent(typeof(cogwheelRotate))).fast = true;
		}
	}
	
	public void OnMouseEnter()
	{
		if (rigidbody == null)
		{
			return;
		}
		var pos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		rigidbody.AddForceAtPosition((transform.position - pos).normalized * 5, transform.position, ForceMode.Impulse);
	}
	
	public void OnMouseExit()
	{
		foreach (Transform child in p)
		{
			((cogwheelRotate)child.gameObject.GetComponent(typeof(cogwheelRotate))).fast = false;
		}
	}
	
}
