/*
 * Pressing Escape pauses or resumes the game by toggling time scale, and shows the table object
 * only while paused.
 */
using System;
using UnityEngine;

[Serializable]
public class backToMenu : MonoBehaviour
{
	public Transform table;

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Any time scale other than 1 resumes to 1.
			if (Time.timeScale == 1) Time.timeScale = 0; else Time.timeScale = 1;
			if (Time.timeScale == 0)
			{
				table.gameObject.SetActiveRecursively(true);
			}
			else
			{
				table.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
