/*
 * Tilts the camera with the mouse: up to 2.5 degrees of pitch and 5 degrees of yaw either side,
 * measured from the screen centre. Pointing at the screen centre gives 0, and the right edge gives
 * 5 degrees of yaw.
 */
using System;
using UnityEngine;

[System.Serializable]
public class menuCamera : MonoBehaviour
{
	public void Update()
	{
		var eulerX = transform.eulerAngles;
		eulerX.x = -(Input.mousePosition.y - Screen.height / 2) / Screen.height * 5;
		transform.eulerAngles = eulerX;
		var eulerY = transform.eulerAngles;
		eulerY.y = -(Input.mousePosition.x - Screen.width / 2) / Screen.width * -10;
		transform.eulerAngles = eulerY;
	}
	
}
