/*
 * Quits the application when the object is clicked.
 */
using UnityEngine;

public class exit : MonoBehaviour {
	
	void OnMouseDown()
	{
		Application.Quit();
	}
}
