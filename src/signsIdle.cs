/*
 * Holds a speed of 0.5 and a maximum of 20 for the inspector; its per-frame update does nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class signsIdle : MonoBehaviour
{
	public float speed;
	public float max;
	public signsIdle()
	{
		speed = 0.5f;
		max = 20;
	}
	
	public void Update()
	{
	}
	
}
