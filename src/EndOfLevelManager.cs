/*
 * Holds an inspector-set list of positions and a prefab transform; its per-frame update does
 * nothing with either.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EndOfLevelManager : MonoBehaviour
{
	public List<Vector3> waypoints;
	public Transform prefab;
	public EndOfLevelManager()
	{
		waypoints = new List<Vector3>(0);
	}
	
	public void Update()
	{
	}
	
}
