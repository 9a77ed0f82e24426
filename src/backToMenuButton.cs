/*
 * Clicking this object restores time scale to 1, undoing any pause, then loads level TargetLevel.
 */
using System;
using UnityEngine;

[Serializable]
public class backToMenuButton : MonoBehaviour
{
	public int TargetLevel;
	public backToMenuButton()
	{
		TargetLevel = 1;
	}

	public void OnMouseDown()
	{
		Time.timeScale = 1;
		Application.LoadLevel(TargetLevel);
	}
}
