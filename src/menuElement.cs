/*
 * A mouse click sets t and all its children active or inactive, depending on b.
 */
using System;
using UnityEngine;

[System.Serializable]
public class menuElement : MonoBehaviour
{
	public GameObject t;
	public bool b;
	
	public void OnMouseDown()
	{
		t.SetActiveRecursively(b);
	}
	
}
