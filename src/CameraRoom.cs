/*
 * Holds per-area camera settings that CameraScript copies when its trigger overlaps.
 */
using UnityEngine;

public class CameraRoom : MonoBehaviour {
	
	public Transform target;
	public float speed = 100;
	public int mode;
	public int lerpMode;
	public float distance = 10;
}
