/*
 * Each frame shows or hides three objects from the saved "UnlockedLevel" value: obj1 at 0 or more,
 * obj2 at 2 or more and obj3 at 3 or more. GetInt returns 0 for a missing key, so obj1 shows on a
 * fresh save and a value of 1 shows only obj1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class story : MonoBehaviour
{
	public GameObject obj1;
	public GameObject obj2;
	public GameObject obj3;
	
	public void Update()
	{
		if (PlayerPrefs.GetInt("UnlockedLevel") >= 0)
		{
			obj1.SetActiveRecursively(true);
		}
		else
		{
			obj1.SetActiveRecursively(false);
		}
		if (PlayerPrefs.GetInt("UnlockedLevel") >= 2)
		{
			obj2.SetActiveRecursively(true);
		}
		else
		{
			obj2.SetActiveRecursively(false);
		}
		if (PlayerPrefs.GetInt("UnlockedLevel") >= 3)
		{
			obj3.SetActiveRecursively(true);
		}
		else
		{
			obj3.SetActiveRecursively(false);
		}
	}
	
}
